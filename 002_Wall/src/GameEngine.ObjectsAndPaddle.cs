/*
 * Game rules and object handling for a brick-and-paddle game, built as static helpers on one
 * shared engine state. When a tile is destroyed it scores the tile and its colour combo, may drop
 * a power-up box and decides whether the playfield is cleared and which state comes next. It also
 * picks and checks random power-ups and clears active ones. Paddles, balls and boxes are flat int
 * arrays filled by setObject, advanced each frame by update, and converted between world,
 * playfield and screen coordinates. setBallSpeed must run before giveImpulse reads smBallSpeed,
 * and calculateTranspose sets the smTransposeX offset that the X conversions add.
 */
using System;

public partial class GameEngine
{
	/// <summary>
	/// Acts only when a_type is above 4; smaller types leave the tile alone and return false. The
	/// result is true only when removeTile reports 0 (the tile is gone), so the caller knows to
	/// draw a replacement. A result of 1 only queues a hit event, and any other result does nothing
	/// beyond the snake check below.
	/// </summary>
	private static bool handleTileRemoval(int a_type, int a_ref, int cause, bool a_forcedRemove)
	{
		bool DRAW_NEW_TILE = false;

		if (a_type > 4)
		{
			int removeResult = 0;

			removeResult = removeTile(0, a_ref, a_forcedRemove);

			// handle snake tail
			 int type = getTileSimplexType(smTileVector[a_ref]);

			 if (Statics.USE_SNAKE)
			 {
				 if (type == 7
					 || type == 8 
					 || type == 9 
					 || type == 10)
				 {
					 stopSnake();
				 }
			 }

			DRAW_NEW_TILE = removeResult == 0;

			if (removeResult == 0)
			{
				// The packed tile value is read after removal, and the type, size, position and
				// colour are all unpacked from it with the getTileSimplex helpers.
				int tileVectorValue = smTileVector[a_ref];
				// Statistics are recorded only outside classic mode and only on playfield type 0.
				if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != ElneNia.GAME_MODE_CLASSIC && smPlayfieldType == 0)
					Generator.updateStatistics(smLayersMetadata[smSOI][5], getTileSimplexSize(tileVectorValue), getTileSimplexType(tileVectorValue), getTileSimplexXPos(tileVectorValue), getTileSimplexYPos(tileVectorValue));
				addEvent(EVENT_DESTRUCTION_TILE, a_ref, cause);

				// Math.Abs of the remainder gives a roll from 0 to 100, and the constant is used
				// as the threshold, so a threshold of N gives a box in N of 101 rolls.
				if (Math.Abs(smRand.nextInt() % 101) < EVENT_STATE_CHANGE_EXTRA_LIFE)
				{
					// The box is also gated on entry 2 of the current layer's metadata being above
					// 1, and idle=false makes addPowerUpBox choose a random power-up.
					if (smLayersMetadata[smSOI][2] > 1)
					{
						addPowerUpBox(playfieldToWorld(smSOI, getTileSimplexXPos(tileVectorValue), true), playfieldToWorld(smSOI, getTileSimplexYPos(tileVectorValue), false), false);
					}
				}

				int multiplier = 0;
				int tempScore = 0;
				int scoreValue = 0;
				int simplexType = getTileSimplexType(tileVectorValue);

			    // Mode scores come from smScores by tile type and difficulty column 0 to 3; an
			    // unmatched difficulty keeps column 0.
			    if (Statics.INCLUDE_ULTIMATE_MODE)
			    {
			        int difficultyIndex = 0;

			        switch (ElneNia.sm_difficulty)
			        {
			            case ElneNia.GAME_DIFFICULTY_EASY: difficultyIndex = 0; break;
			            case ElneNia.GAME_DIFFICULTY_MEDIUM: difficultyIndex = 1; break;
			            case ElneNia.GAME_DIFFICULTY_HARD: difficultyIndex = 2; break;
			            case ElneNia.GAME_DIFFICULTY_EXPERT: difficultyIndex = 3; break;
			        }

			        tempScore = smScores[simplexType][difficultyIndex];
			    }

				// Classic base scores: the basic group (TILE_TYPE_BLOCKER and types 7 to 14) is
				// worth 100, rock 200, metal 300 and unbreakable 1000. Each group also bumps its
				// destroyed counter and checks its achievement. Any other type scores 0 here.
				switch (simplexType)
				{
					case TILE_TYPE_BLOCKER:
					case 7:
					case 8:
					case 9:
					case 10:
					case 11:
					case 12:
					case 13:
					case 14:
						scoreValue = 100;
						sm_basicBricksDestroyed++;
						checkAndAddAchievement(ElneNia.ACHIEVENT_TYPE_BASIC_BRICKS);
						break;
					case TILE_TYPE_BLOCKER_2:
						scoreValue = 200;
						sm_rockBricksDestroyed++;
						checkAndAddAchievement(ElneNia.ACHIEVENT_TYPE_ROCK_BRICKS);
						break;
					case TILE_TYPE_BLOCKER_4:
						scoreValue = 300;
						sm_metalBricksDestroyed++;
						checkAndAddAchievement(ElneNia.ACHIEVENT_TYPE_METAL_BRICKS);
						break;
					case TILE_TYPE_UNBREAKABLE:
						scoreValue = 1000;
						sm_unbreakableBricksDestroyed++;
						checkAndAddAchievement(ElneNia.ACHIEVENT_TYPE_UNBREAKABLE_BRICKS);
						break;
				}

			    // Outside classic mode the table score replaces the classic base score; otherwise
			    // the classic value is used.
			    if (Statics.INCLUDE_ULTIMATE_MODE)
			        multiplier = ElneNia.sm_currentGameMode != ElneNia.GAME_MODE_CLASSIC ? tempScore : scoreValue;
			    else
                    multiplier = scoreValue;

                // Combos count only for ball hits. A tile whose colour differs from the current
                // combo colour resets the combo to 1 and takes over that colour. A same-coloured
                // tile, or a key tile of any colour, raises it by one up to 20. Example: combo 3
                // on red, another red basic tile in classic gives 100 × 4 = 400 before
                // smNxMultiplier.
                if (cause == TILE_DESTROYED_BY_BALL)
				{
					int multiplierColor = getTileSimplexColor(tileVectorValue);

					if (multiplierColor != smCurrentMultiplierColor && simplexType != TILE_TYPE_KEY)
					{
						smCurrentMultiplierColor = multiplierColor;
						smCurrentMultiplier = 1;
					}
					else
					{
						smCurrentMultiplier++;
						smCurrentMultiplier = Math.Min(smCurrentMultiplier, 20);
						// The increase event carries the new combo value and the tile reference. A
						// reset queues no event.
						addEvent(EVENT_MULTIPLIER_INCREASE, smCurrentMultiplier, a_ref);

                        if (Statics.INCLUDE_ULTIMATE_MODE)
                        {
                            // In time attack, every combo step at or above the threshold adds more
                            // time, not only the first one.
                            if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_TIME_ATTACK &&
                                smCurrentMultiplier >= smTimeExtensionComboThreshold)
                            {
                                smTimeDelta += smTimeExtensionForCombos;
                            }
                        }
					}
					multiplier *= smCurrentMultiplier;
				}
					
				// smNxMultiplier scales every tile score, including those from causes other than
				// the ball that skip the combo.
				addPoints(smNxMultiplier * multiplier);

				if (ElneNia.USE_ACHIEVEMENTS)
				{
				    if (ElneNia.sm_currentGameMode != ElneNia.GAME_MODE_CLASSIC)
				        checkAndAddAchievement(ElneNia.ACHIEVENT_TYPE_REVOLUTION_POINTS);
				    else
				        checkAndAddAchievement(ElneNia.ACHIEVENT_TYPE_CLASSIC_POINTS);
				}

			    // Special tiles and level-clear checks; this branch runs only outside classic
			    // mode.
			    if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != ElneNia.GAME_MODE_CLASSIC)
			    {
			        if (getTileSimplexType(smTileVector[a_ref]) == TILE_TYPE_KEY)
			        {
			            // A key tile brings in the second paddle and marks the playfield opened.
			            addSecondaryPaddle();
			            smPlayfieldState = PLAYFIELD_STATE_OPENED;
			            ElneNia.setTutorialTextBox(ElneNia.TUTORIAL_ID_KEY);
			        }
			        else if (smBonusCheat || getTileSimplexType(smTileVector[a_ref]) == TILE_TYPE_BONUS)
			        {
			            // The cheat flag is used up here. Current and deferred states are both set
			            // to a playfield change lasting 250, scrolling left.
			            smBonusCheat = false;
			            smPlayfieldScrollingState = PLAYFIELD_SCROLL_LEFT;
			            smMinigameState = smMinigameStateDeferred = MINIGAME_STATE_CHANGE_PLAYFIELD;
			            smStateDuration = smStateDurationDeferred = 250;
			            smStateTime = 0;
			            ElneNia.setTutorialTextBox(ElneNia.TUTORIAL_ID_BONUS_BRICK);
			        }

			        // Here && binds tighter than ||. The test is true either for a snake playfield
			        // whose tail index has reached the last snake tile, or for a space-invaders
			        // playfield with no tiles left.
			        if (smPlayfieldType == PLAYFIELD_TYPE_SNAKE && smSnakeTailIndex == smNumOfSnakeTiles - 1
			            ||
			            smPlayfieldType == PLAYFIELD_TYPE_SPACE_INVADERS && smNumOfTilesInSOI == 0)
			    // boss levels or bonus levels
			        {
			            sm_bossesDestroyed++;
			            addPoints(10000);
			            // Shows the cleared state for 2500, then moves to the tower-segment state
			            // with no deferred duration.
			            smMinigameState = MINIGAME_STATE_PLAYFIELD_CLEARED;
			            smStateDuration = 2500;
			            smStateTime = 0;
			            smMinigameStateDeferred = MINIGAME_STATE_TOWER_SEGMENT_ACCOMPLISHED;
			            smStateDurationDeferred = 0;
			            checkAndAddAchievement(ElneNia.ACHIEVENT_TYPE_BOSS_SNAKES);
			        }
			        else if (smPlayfieldType == PLAYFIELD_TYPE_BONUS && smNumOfTilesInSOI == 0
			                 && simplexType != TILE_TYPE_UNBREAKABLE)
			    // 1 up level
			        {
			            addPoints(7500);
			            sm_bonusLevelsCompleted++;
			            if (!TEST_MODE_ON || smTestModeManualOverride)
			                smLives++;
			            smMinigameState = MINIGAME_STATE_PLAYFIELD_CLEARED;
			            smStateDuration = 2500;
			            smStateTime = 0;
			            smPlayfieldScrollingState = PLAYFIELD_SCROLL_RIGHT;
			            smMinigameStateDeferred = MINIGAME_STATE_CHANGE_PLAYFIELD;
			            smStateDurationDeferred = 250;
			            addEvent(EVENT_STATE_CHANGE_EXTRA_LIFE, -1, -1);
			        }
			        else if (smNumOfTilesInSOI == 0 && simplexType != TILE_TYPE_UNBREAKABLE)
			    // normal
			        {
			            addPoints(5000);
			            smMinigameState = MINIGAME_STATE_PLAYFIELD_CLEARED;
			            smStateDuration = 2800;
			            smStateTime = 0;
			            // If a left scroll is already set, the deferred playfield change is left
			            // as it is; the bonus-tile branch above sets such a scroll in the same
			            // call. Otherwise the deferred state becomes 4 with zero duration.
			            if (smPlayfieldScrollingState != PLAYFIELD_SCROLL_LEFT)
			            {
			                smMinigameStateDeferred = 4;
			                smStateDurationDeferred = 0;
			            }
			            if (smMinigameType == MINIGAME_TYPE_TIME_ATTACK)
			            {
			                smTimeDelta += smTimeExtensionForClearingLevel;
			                // The fade event is timed at half the cleared duration, 2800 / 2 =
			                // 1400, and the foreground event carries the full duration and the
			                // added time.
			                addEvent(EVENT_DO_COLOR_FADE_TIME_INDICATOR, smStateDuration / 2, 0);
			                addEvent(EVENT_TIME_EXTENDED_FOREGROUND, smStateDuration, smTimeExtensionForClearingLevel);
			            }

			            // Test mode without the manual override deactivates the second paddle
			            // after each clear.
			            if (TEST_MODE_ON && !smTestModeManualOverride)
			                smPaddle[OBJ_SECONDARY_PADDLE_INDEX][OBJ_STATE_OFFSET] = 0;
			        }
			    }
			    else if (Statics.USE_SNAKE
			        && smPlayfieldType == PLAYFIELD_TYPE_SNAKE 
			        && smSnakeTailIndex == smNumOfSnakeTiles - 1) // boss levels
			    {
				    sm_bossesDestroyed++;
				    smMinigameState = MINIGAME_STATE_PLAYFIELD_CLEARED;
				    smStateDuration = 2500;
				    smStateTime = 0;
				    smMinigameStateDeferred = MINIGAME_STATE_TOWER_SEGMENT_ACCOMPLISHED;
				    smStateDurationDeferred = 1000;
			    }
			    else if (smNumOfTilesInSOI == 0) // normal
			    {
				    smMinigameState = MINIGAME_STATE_PLAYFIELD_CLEARED;
				    smStateDuration = 2500;
				    smStateTime = 0;
				    smMinigameStateDeferred = MINIGAME_STATE_TOWER_SEGMENT_ACCOMPLISHED;
				    smStateDurationDeferred = 1000;
			    }
			}
			else if (removeResult == 1)
			{
				addEvent(EVENT_TILE_HIT, a_ref, cause);
			}
		}
		return DRAW_NEW_TILE;
	}

	/// <summary>
	/// The power-up substate is a bit vector where bit i means power-up i is active. The loop walks
	/// a copy shifted right one bit per step, so bit 0 of the copy is always the current power-up;
	/// for example 0b101 visits power-ups 0 and 2. Because the copy is taken once, power-ups that
	/// end during the loop are still visited. The paddle loop covers indexes from
	/// OBJ_PRIMARY_PADDLE_INDEX up to below 1.
	/// </summary>
	private static void handlePowerUpClear(bool a_afterDeath, bool a_bossLevel, bool a_snake, bool a_segmentChanged)
	{
		for (int paddle = OBJ_PRIMARY_PADDLE_INDEX; paddle < 1; paddle++)
		{
			int powerUpVectorShiftCount = 0;
			int powerUpVector = smPaddle[paddle][OBJ_SUBSTATE_OFFSET];
			while (powerUpVectorShiftCount < MAX_NUM_OF_POWER_UP)
			{
				if ((powerUpVector & 1) == 1)
				{
					int powerUpElements = getNumOfPowerUpElements(powerUpVectorShiftCount);
					for (int powerUpElementsShiftCount = 0; powerUpElementsShiftCount < powerUpElements; powerUpElementsShiftCount++)
					{
						int event_ = 0;
						// clearPowerUps returns EVENT_NONE when it has nothing to report; any
						// other value is queued with the power-up and element index.
						if ((event_ = clearPowerUps(powerUpVectorShiftCount, powerUpElementsShiftCount, a_afterDeath, a_bossLevel, a_snake, a_segmentChanged)) != EVENT_NONE)
						{
							addEvent(event_, powerUpVectorShiftCount, powerUpElementsShiftCount);
						}
						// A zero time step lets the update apply the clear without advancing
						// timers.
						updatePowerUps(powerUpVectorShiftCount, powerUpElementsShiftCount, 0);

						// in case some power-up just finishd
						if ((smPaddle[paddle][OBJ_SUBSTATE_OFFSET] & (1 << powerUpVectorShiftCount)) == 0)
						{
							// The live vector, not the copy, is checked so that a power-up
							// switched off just now is noticed. After a death, power-up 17 and the
							// small paddle end without an inactivation event.
							if (!a_afterDeath || (powerUpVectorShiftCount != 17 && powerUpVectorShiftCount != OBJ_SMALL_PADDLE))
							{
								addEvent(EVENT_STATE_CHANGE_POWER_UP_INACTIVATED, powerUpVectorShiftCount, powerUpElementsShiftCount);
							}
						}
					}
				}
				powerUpVectorShiftCount++;
				powerUpVector >>= 1;
			}
		}
	}

	/// <summary>
	/// Plays a sound and/or vibrates for an event. Each effect is gated by its own build flags, and
	/// events without a case do nothing.
	/// </summary>
	private static void triggerSoundFx(int a_event)
	{
		switch (a_event)
		{
			case EVENT_DESTRUCTION_TILE:
				// SND_FX_BALL_BREAKS_BRICK
				if (Statics.USE_SOUND && Statics.PLAY_SOUND_EFFECTS)
				    Toolkit.playSoundEffect(ResourceIDsVars.RID_SND_FX_BALL_BREAKS_BRICK, 1);

                if (Statics.USE_VIBRA)
                    Toolkit.vibrate(100);
				break;
			case 12:
				// SND_FX_BALL_HITS_PADDLE
			    if (Statics.USE_SOUND && Statics.PLAY_SOUND_EFFECTS)
			        Toolkit.playSoundEffect(ResourceIDsVars.RID_SND_FX_BALL_HITS_PADDLE, 1);

                if (Statics.USE_VIBRA)
				    Toolkit.vibrate(50);
				break;
			case 88:

				if (Statics.USE_VIBRA)
				    Toolkit.vibrate(100);
				break;
		}
	}

	/// <summary>
	/// Fills the first box slot whose state is 0 and stops there. If every slot is in use, no box
	/// is added. The type is picked again for each slot examined, so getRandomPowerUp runs once per
	/// occupied slot passed. Tuner.FORCE_POWERUP overrides whatever was picked.
	/// </summary>
	private static void addPowerUpBox(int a_x, int a_y, bool idle)
	{
		for (int verify = 0; verify < smNumOfPowerUpBoxes; verify++)
		{
			int powerUpType = EVENT_NONE;
			if (idle)
			{
				powerUpType = !TEST_MODE_ON || smTestModeManualOverride ? Tuner.IDLE_POWERUP_TYPE : OBJ_UNSTOPPABLE;
			}
			else
			{
				powerUpType = getRandomPowerUp(true);
			}

			// 4 tests
			if (Tuner.FORCE_POWERUP)
			{
				powerUpType = Tuner.FORCED_POWERUP_TYPE;
			}

			if (smBoxes[verify][OBJ_STATE_OFFSET] == 0)
			{
				// X is clamped to leave two box widths at each edge, so a_x = 0 becomes
				// POWER_UP_BOX_WIDTH × 2. The box starts with a vertical speed of three block
				// heights.
				setObject(smBoxes[verify], OBJ_TYPE_POWER_UP_BOX, 1, powerUpType, Math.Min(Math.Max(a_x, POWER_UP_BOX_WIDTH * 2), PLAYFIELD_W * PHYSICS_BLOCK_WIDTH - POWER_UP_BOX_WIDTH * 2), a_y, 0, PHYSICS_BLOCK_HEIGHT * 3, 0, POWER_UP_BOX_WIDTH, POWER_UP_BOX_HEIGHT);
				addEvent(EVENT_CREATION_POWERUP_BOX, verify, 0);
				return;
			}
		}
	}

	/// <summary>
	/// Picks a power-up index by one of three paths, starting from the default 10. The outer loop
	/// repeats only when allowRandom is false and the pick is OBJ_RANDOM.
	/// </summary>
	private static int getRandomPowerUp(bool allowRandom)
	{
		int powerUpType = 10;
		do
		{
			if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != ElneNia.GAME_MODE_CLASSIC)
			{
                if (smUnstoppableUsed || ElneNia.sm_currentGameMode != ElneNia.GAME_MODE_ULTIMATE)
				{
					int total = 0;
					// Weighted draw: val lies in [0, total weight) and the cumulative sum chooses
					// the first entry that exceeds it. An entry that fails validation or has
					// weight 0 passes the pick on to the next valid entry. Example: weights 5, 0,
					// 3 and val 6 give sums 5, 5, 8, so index 2 is chosen. If no entry qualifies,
					// the default 10 stays.
					int val = Math.Abs(smRand.nextInt() % smTotalPowerupProbability);

					for (int i = 0; i < POWERUP_PROBABILITIES.Length; ++i)
					{
						total += POWERUP_PROBABILITIES[i];

						if (val < total && validatePowerUp(i) && POWERUP_PROBABILITIES[i] > 0)
						{
							powerUpType = i;
							break;
						}
					}
				}
				else
				{
					// In ultimate mode, until smUnstoppableUsed is set, the result is always 10.
					powerUpType = 10;
				}
			}
			else if (allowRandom)
			{
				// List path: the first list entry is the fallback for a non-empty list, and an
				// empty list keeps 10. Each pass tries one random entry; if it fails, entry i is
				// recorded when valid. After all failed passes, the result is the last valid entry
				// checked.
				if (sm_numOfPowerUps > 0)
					powerUpType = sm_possiblePowerUps[0];

				int candidate = 0;
				for (int i = 0; i < sm_numOfPowerUps; ++i)
				{
					candidate = sm_possiblePowerUps[(Math.Abs(smRand.nextInt())) % sm_numOfPowerUps];
					if (validatePowerUp(candidate))
					{
						powerUpType = candidate;
						break;
					}

					if (validatePowerUp(sm_possiblePowerUps[i]))
						powerUpType = sm_possiblePowerUps[i];
				}
			}
			else
			{
				// Uniform draw over POWERUP_AVAILABLE, repeated until an entry marked true comes
				// up. No other check is made on this path.
				do
				{
					powerUpType = (Math.Abs(smRand.nextInt())) % POWERUP_AVAILABLE.Length;
				}
				while (!POWERUP_AVAILABLE[powerUpType]);
			}
		}
		while (!allowRandom && powerUpType == OBJ_RANDOM);

		return powerUpType;
	}

	/// <summary>
	/// Returns true only if all of these hold: multi-ball, freeze shot and big paddle are not
	/// offered on snake or space-invaders playfields; extra life and mirror are not offered in time
	/// attack; the power-up's bit is not already set on the primary paddle; and unstoppable is not
	/// offered on a snake playfield. &amp;&amp; binds tighter than ||.
	/// </summary>
	private static bool validatePowerUp(int a_powerUp)
	{
		bool ret = false;
		if (a_powerUp != OBJ_MULTI_BALL && a_powerUp != OBJ_FREEZE_SHOT && a_powerUp != OBJ_BIG_PADDLE || smPlayfieldType != PLAYFIELD_TYPE_SNAKE && smPlayfieldType != PLAYFIELD_TYPE_SPACE_INVADERS)
		{
			if (a_powerUp != OBJ_EXTRA_LIFE && a_powerUp != OBJ_MIRROR || smMinigameType != MINIGAME_TYPE_TIME_ATTACK)
			{
				if ((smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_SUBSTATE_OFFSET] & (1 << a_powerUp)) == 0)
				{
					if (a_powerUp != OBJ_UNSTOPPABLE || smPlayfieldType != PLAYFIELD_TYPE_SNAKE)
					{
						ret = true;
					}
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Activates the second paddle with state 1 and no power-ups. It takes entry 4, speed, radius
	/// and collision size from the primary paddle, and its Y sits PADDLE_OFFSET_Y block heights
	/// below the current layer's entry 4.
	/// </summary>
	public static void addSecondaryPaddle()
	{
		setObject(smPaddle[OBJ_SECONDARY_PADDLE_INDEX], OBJ_TYPE_PADDLE, 1, 0, smPaddle[OBJ_PRIMARY_PADDLE_INDEX][4], smLayersMetadata[smSOI][4] + PHYSICS_BLOCK_HEIGHT * PADDLE_OFFSET_Y, smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_VX_OFFSET], 0, smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_RADIUS_OFFSET], smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_COL_RECT_WIDTH_OFFSET], smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_COL_RECT_HEIGHT_OFFSET]);
	}

	/// <summary>
	/// The primary paddle is set first because the second paddle and the ball read its fields. With
	/// a_preserveSubstates, each paddle keeps its power-up bit vector; otherwise the vectors are
	/// cleared. The primary is centred, so a 1000-wide field with a 200-wide paddle puts it at x
	/// 400.
	/// </summary>
	private static void initObjects(int a_poi, bool a_preserveSubstates, bool a_initPowerUpBox)
	{
        {
	        if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_ULTIMATE && Statics.CHANGE_ONLY_REVOLUTION_MODE_FIELD_AND_PADDLE)
	        {
	            setObject(smPaddle[OBJ_PRIMARY_PADDLE_INDEX], OBJ_TYPE_PADDLE, 1, a_preserveSubstates ? smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_SUBSTATE_OFFSET] : 0, (PHYSICS_BLOCK_WIDTH * PLAYFIELD_W - PADDLE_WIDTH) / 2, smLayersMetadata[a_poi][4] + PHYSICS_BLOCK_HEIGHT * (PLAYFIELD_H - PADDLE_OFFSET_Y) + LOWER_PADDLE_Y_OFFSET, PADDLE_DEFAULT_SPEED, 0, 0, PADDLE_WIDTH, PADDLE_HEIGHT);
	        }
	        else
	        {
	            setObject(smPaddle[OBJ_PRIMARY_PADDLE_INDEX], OBJ_TYPE_PADDLE, 1, a_preserveSubstates ? smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_SUBSTATE_OFFSET] : 0, (PHYSICS_BLOCK_WIDTH * PLAYFIELD_W - PADDLE_WIDTH) / 2, smLayersMetadata[a_poi][4] + PHYSICS_BLOCK_HEIGHT * (PLAYFIELD_H - PADDLE_OFFSET_Y) + LOWER_PADDLE_Y_OFFSET, PADDLE_DEFAULT_SPEED, 0, 0, PADDLE_WIDTH, PADDLE_HEIGHT);
	        }
        }
		// The second paddle is placed but left at state 0 (inactive) until addSecondaryPaddle
		// turns it on.
		setObject(smPaddle[OBJ_SECONDARY_PADDLE_INDEX], OBJ_TYPE_PADDLE, 0, a_preserveSubstates ? smPaddle[OBJ_SECONDARY_PADDLE_INDEX][OBJ_SUBSTATE_OFFSET] : 0, smPaddle[OBJ_PRIMARY_PADDLE_INDEX][4], smLayersMetadata[a_poi][4] + PHYSICS_BLOCK_HEIGHT * PADDLE_OFFSET_Y, smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_VX_OFFSET], 0, 0, PADDLE_WIDTH, PADDLE_HEIGHT);

        if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_ULTIMATE && Statics.CHANGE_ONLY_REVOLUTION_MODE_FIELD_AND_PADDLE)
        {
            // Only ball index 0 is set: state 18, centred on the paddle, half a block height above
            // the paddle's Y, with no speed.
            for (int i = 0; i < 1; ++i)
                setObject(smBalls[i], OBJ_TYPE_BALL, 18, 0, smPaddle[OBJ_PRIMARY_PADDLE_INDEX][4] + smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_COL_RECT_WIDTH_OFFSET] / 2, smLayersMetadata[a_poi][4] + PHYSICS_BLOCK_HEIGHT * (PLAYFIELD_H - PADDLE_OFFSET_Y) + LOWER_PADDLE_Y_OFFSET - PHYSICS_BLOCK_HEIGHT / 2, 0, 0, BALL_RADIUS, BALL_WIDTH, BALL_HEIGHT);
        }
        else
        {
            for (int i = 0; i < 1; ++i)
                setObject(smBalls[i], OBJ_TYPE_BALL, 18, 0, smPaddle[OBJ_PRIMARY_PADDLE_INDEX][4] + smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_COL_RECT_WIDTH_OFFSET] / 2, smLayersMetadata[a_poi][4] + PHYSICS_BLOCK_HEIGHT * (PLAYFIELD_H - PADDLE_OFFSET_Y) + LOWER_PADDLE_Y_OFFSET - PHYSICS_BLOCK_HEIGHT / 2, 0, 0, BALL_RADIUS, BALL_WIDTH, BALL_HEIGHT);
        }

		// Every box slot is reset to state 0, which is the free marker that addPowerUpBox looks
		// for.
		if (a_initPowerUpBox)
		{
			for (int i = 0; i < MAX_NUM_OF_POWER_UP_BOXES; ++i)
				setObject(smBoxes[i], OBJ_TYPE_POWER_UP_BOX, 0, 0, 0, 0, 0, 0, 0, POWER_UP_BOX_WIDTH, POWER_UP_BOX_HEIGHT);
		}

	}

	/// <summary>
	/// Base speeds: classic 13; ultimate 12, 13, 14 and 15 from easy to expert; infinite and time
	/// attack 13, 14, 15 and 15. A non-classic mode with the mode code compiled out gets 0. The
	/// scaling multiplies before dividing by 100, so base 14 at 100 percent becomes 14 ×
	/// PHYSICS_UNIT_LENGTH.
	/// </summary>
	private static void setBallSpeed()
	{
		int ballSpeed = 0;

		if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_CLASSIC)
		{
			ballSpeed = 13;
		}
        else if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			switch (ElneNia.sm_currentGameMode)
			{
				case ElneNia.GAME_MODE_ULTIMATE:
					if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_EASY)
					{
						ballSpeed = 12;
					}
					else if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_MEDIUM)
					{
						ballSpeed = 13;
					}
					else if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_HARD)
					{
						ballSpeed = 14;
					}
					else
					{
						ballSpeed = 15;
					}
					break;
				case ElneNia.GAME_MODE_INFINITE:
					if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_EASY)
					{
						ballSpeed = 13;
					}
					else if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_MEDIUM)
					{
						ballSpeed = 14;
					}
					else if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_HARD)
					{
						ballSpeed = 15;
					}
					else
					{
						ballSpeed = 15;
					}
					break;
				case ElneNia.GAME_MODE_TIME_ATTACK:
					if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_EASY)
					{
						ballSpeed = 13;
					}
					else if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_MEDIUM)
					{
						ballSpeed = 14;
					}
					else if (ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_HARD)
					{
						ballSpeed = 15;
					}
					else
					{
						ballSpeed = 15;
					}
					break;
			}
		}

		smBallSpeed = ballSpeed * PHYSICS_UNIT_LENGTH * Statics.BALL_SPEED_PERCENTAGE / 100;
	}

	/// <summary>
	/// Centres the playfield's pixel width on the screen: a 400-pixel field on a 480-pixel screen
	/// gives smTransposeX = 40. The drawing borders are widened by 2 pixels on the left and 1 on
	/// the right, then clamped to the screen.
	/// </summary>
	private static void calculateTranspose()
	{
		int leftPxl = worldToScreenX(0);
		int rightPx = worldToScreenX(PLAYFIELD_W * UNIT_WIDTH_IN_PXL * PHYSICS_GRAPHICS_UNIT_RATIO);

		smTransposeX = (Toolkit.getScreenWidth() - (rightPx - leftPxl)) / 2;
        smLeftBorder = Math.Max(leftPxl + smTransposeX - 2, 0);
		smRightBorder = Math.Min(rightPx + smTransposeX + 1, Toolkit.getScreenWidth());
	}

	/// <summary>
	/// Subtracts the camera, divides by the unit ratio and adds the centring offset. Division
	/// truncates, so the round trip with screenToWorldX loses the remainder. Example with ratio 10,
	/// camera 0 and offset 40: world 1234 becomes screen 163, which maps back to 1230.
	/// </summary>
	public static int worldToScreenX(int a_value)
	{
		return (a_value - smCameraX) / PHYSICS_GRAPHICS_UNIT_RATIO + smTransposeX;
	}

	public static int screenToWorldX(int a_value)
	{
		return (a_value - smTransposeX) * PHYSICS_GRAPHICS_UNIT_RATIO + smCameraX;
	}

	/// <summary>
	/// Y uses only the camera and the unit ratio; it has no centring offset.
	/// </summary>
	public static int worldToScreenY(int a_value)
	{
        if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_ULTIMATE && Statics.CHANGE_ONLY_REVOLUTION_MODE_FIELD_AND_PADDLE)
            return (a_value - smCameraY) / (PHYSICS_GRAPHICS_UNIT_RATIO);
        else
		    return (a_value - smCameraY) / (PHYSICS_GRAPHICS_UNIT_RATIO);
	}

	/// <summary>
	/// Converts grid cells to pixels. X adds the centring offset, while Y uses neither the offset
	/// nor the camera.
	/// </summary>
	public static int playfieldToScreenX(int a_value)
	{
		return a_value * UNIT_WIDTH_IN_PXL + smTransposeX;
	}

	public static int playfieldToScreenY(int a_value)
	{
	    if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_ULTIMATE && Statics.CHANGE_ONLY_REVOLUTION_MODE_FIELD_AND_PADDLE)
            return a_value * UNIT_HEIGHT_IN_PXL;
        else
		    return a_value * UNIT_HEIGHT_IN_PXL;
	}

	/// <summary>
	/// Writes the shared object layout into one int array. Timer, angle and temp are reset to 0,
	/// and the collision object is reset to -1. The impulse entries are not touched.
	/// </summary>
	public static void setObject(int[] a_obj, int a_type, int a_state, int a_subState, int a_x, int a_y, int a_vx, int a_vy, int a_r, int a_colWidth, int a_colHeight)
	{
        a_obj[OBJ_TYPE_OFFSET] = a_type;
        a_obj[OBJ_STATE_OFFSET] = a_state;
        a_obj[OBJ_SUBSTATE_OFFSET] = a_subState;
        a_obj[OBJ_TIMER_OFFSET] = 0;
        a_obj[OBJ_X_OFFSET] = a_x;
        a_obj[OBJ_Y_OFFSET] = a_y;
        a_obj[OBJ_VX_OFFSET] = a_vx;
        a_obj[OBJ_VY_OFFSET] = a_vy;
        a_obj[OBJ_ANGLE_OFFSET] = 0;
        a_obj[OBJ_TEMP_OFFSET] = 0;
        a_obj[OBJ_RADIUS_OFFSET] = a_r;
        a_obj[OBJ_COL_RECT_WIDTH_OFFSET] = a_colWidth;
        a_obj[OBJ_COL_RECT_HEIGHT_OFFSET] = a_colHeight;
        a_obj[OBJ_COL_OBJ_OFFSET] = -1;
	}

	/// <summary>
	/// Packs the duration into the upper 16 bits and leaves elapsed time at 0 in the lower 16.
	/// moveImpulsePointer then advances the elapsed part.
	/// </summary>
	private static void setImpulse(int[] a_obj, int a_type, int a_duration, int a_parameter)
	{
        a_obj[OBJ_IMPULSE_OFFSET] = a_type;
        a_obj[OBJ_IMPULSE_TIME_OFFSET] = a_duration << 16;
        a_obj[OBJ_IMPULSE_PARM_OFFSET] = a_parameter;
	}

	/// <summary>
	/// Handles only IMPULSE_SIMPLE, which draws a random angle of at least ANGLE_90. sin and cos
	/// are pre-shifted right by 8, and the whole product is then shifted by 11, since &gt;&gt;
	/// binds looser than *. Y speed is reduced and X speed increased by those amounts.
	/// </summary>
	public static void giveImpulse(int[] a_obj, int a_type, int a_deltaTime)
	{
        int angle;
        int sinVal;
        int cosVal;

        switch (a_type)
		{
			case IMPULSE_SIMPLE:
			{
				angle = (Math.Abs(smRand.nextInt())) % ElneNia.ANGLE_RANDOM_RANGE / ElneNia.ANGLE_RANDOM_DIVIDER + ANGLE_90;	// 64~76

				sinVal = getSin(angle == 64 ? 63 : angle) >> 8;
				cosVal = getCos(angle == 64 ? 63 : angle) >> 8;

				a_obj[OBJ_VY_OFFSET] -= smBallSpeed * smBallSpeedScaleFactor * sinVal >> 11;
				a_obj[OBJ_VX_OFFSET] += smBallSpeed * smBallSpeedScaleFactor * cosVal >> 11;
			}
			break;
		}
	}

	/// <summary>
	/// Adds a_deltaTime to the elapsed part but caps it at the total. Example: total 300, elapsed
	/// 250, delta 100 gives 300, with the total kept in the upper bits.
	/// </summary>
	private static void moveImpulsePointer(int[] a_obj, int a_deltaTime)
	{
        int total = a_obj[OBJ_IMPULSE_TIME_OFFSET] >> 16;
        int current = a_obj[OBJ_IMPULSE_TIME_OFFSET] & 0xFFFF;

        current = current + a_deltaTime > total ? total : current + a_deltaTime;

        a_obj[OBJ_IMPULSE_TIME_OFFSET] = ((total << 16) | (current & 0xFFFF));
	}

	/// <summary>
	/// Runs the type's update only for objects that are not inactive. The collision object is
	/// cleared afterwards on every call, so a collision recorded this frame is seen by the update
	/// once and then dropped.
	/// </summary>
	public static void update(int[] a_obj, int a_index, int a_deltaTime)
	{
        if (a_obj[OBJ_STATE_OFFSET] != OBJ_STATE_INACTIVE)
        {
            switch (a_obj[OBJ_TYPE_OFFSET])
            {
                case OBJ_TYPE_PADDLE:
                    updatePaddle(a_obj, a_index, a_deltaTime);
                    break;
                case OBJ_TYPE_BALL:
                    updateBall(a_obj, a_index, a_deltaTime);
                    break;
                case OBJ_TYPE_POWER_UP_BOX:
                    updatePowerUpBox(a_obj, a_deltaTime);
                    break;
            }
        }

        a_obj[OBJ_COL_OBJ_OFFSET] = -1;
	}

	/// <summary>
	/// Saves the pre-move X in the temp entry. Only the primary paddle reads input. The second
	/// paddle copies the primary's X and speed, so it lags a frame if updated before the primary.
	/// </summary>
	public static void updatePaddle(int[] a_obj, int a_index, int a_deltaTime)
	{

		a_obj[OBJ_TEMP_OFFSET] = a_obj[OBJ_X_OFFSET];

		if (a_index == OBJ_PRIMARY_PADDLE_INDEX)
		{
			if (!TEST_MODE_ON || smTestModeManualOverride)
			{
				// With the mirror power-up active, left and right input are swapped. In touch
				// mode, pointer directions replace the keys while the pointer is in one of the
				// three paddle states.
				bool rotateSwitches = (smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_SUBSTATE_OFFSET] & (1 << OBJ_MIRROR)) != 0;
				bool switch1 = rotateSwitches ? KEY_RIGHT : KEY_LEFT;
				bool switch2 = rotateSwitches ? KEY_LEFT : KEY_RIGHT;

				if (Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
				{
					if (sm_pointerVars[0] == POINTER_STATUS_PADDLE_CLICKED
						|| sm_pointerVars[0] == POINTER_STATUS_PADDLE_DRAGGED
						|| sm_pointerVars[0] == POINTER_STATUS_SCREEN_PRESSED)
					{
						switch1 = rotateSwitches ? POINTER_RIGHT : POINTER_LEFT;
						switch2 = rotateSwitches ? POINTER_LEFT : POINTER_RIGHT;
					}
				}

				switch (a_obj[OBJ_STATE_OFFSET])
				{
					case OBJ_STATE_ACTIVE:
						{
							// Pressing against the current direction reverses at minimum speed and
							// flips the acceleration sign, so each reversal starts slowly.
							if (switch1 && a_obj[OBJ_VX_OFFSET] > 0)
							{
								smPaddleAcceleration = -PADDLE_DEFAULT_ACCELERATION;
								a_obj[OBJ_VX_OFFSET] = -PADDLE_MIN_SPEED;
							}
							if (switch2 && a_obj[OBJ_VX_OFFSET] < 0)
							{
								smPaddleAcceleration = PADDLE_DEFAULT_ACCELERATION;
								a_obj[OBJ_VX_OFFSET] = PADDLE_MIN_SPEED;
							}

							if (switch1 || switch2)
							{
								// Speed × time is in 1/1024 fixed point: speed 2048 over a step of
								// 16 gives 32.
								int deltaPxl = a_obj[OBJ_VX_OFFSET] * a_deltaTime >> 10;

								// The pointer's world X minus the paddle centre. The two checks
								// below shorten the step so the paddle stops at the pointer rather
								// than passing it; for example, a step of -32 with target -10
								// becomes -10.
								int targetDelta = screenToWorldX(sm_pointerVars[2]) - (smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_X_OFFSET] + smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_COL_RECT_WIDTH_OFFSET] / 2);

								if (sm_pointerVars[0] == POINTER_STATUS_PADDLE_CLICKED
									|| sm_pointerVars[0] == POINTER_STATUS_PADDLE_DRAGGED
									|| sm_pointerVars[0] == POINTER_STATUS_SCREEN_PRESSED)
								{
									if (switch1 && targetDelta > deltaPxl)
									{
										deltaPxl = targetDelta;
									}
								}

								if (sm_pointerVars[0] == POINTER_STATUS_PADDLE_CLICKED
									|| sm_pointerVars[0] == POINTER_STATUS_PADDLE_DRAGGED
									|| sm_pointerVars[0] == POINTER_STATUS_SCREEN_PRESSED)
								{
									if (switch2 && targetDelta < deltaPxl)
									{
										deltaPxl = targetDelta;
									}
								}

								bool ballOnLeft = isBallInRestrictedArea(true, true, 0);
								bool ballOnRight = isBallInRestrictedArea(true, false, 0);
								bool ballOnHelpLeft = isBallInRestrictedArea(false, true, 0);
								bool ballOnHelpRight = isBallInRestrictedArea(false, false, 0);

								bool paddleOnLeft = isObjectInRestrictedArea(a_obj, false, 0, false, true);
								bool paddleOnRight = isObjectInRestrictedArea(a_obj, false, 0, false, false);
								bool paddleOnLeftInNextFrame = isObjectInRestrictedArea(a_obj, false, deltaPxl, false, true);
								bool paddleOnRightInNextFrame = isObjectInRestrictedArea(a_obj, false, deltaPxl, false, false);

								bool has2Paddles = smPaddle[OBJ_SECONDARY_PADDLE_INDEX][OBJ_STATE_OFFSET] == 1;
								// ballIsHelp is true while ball 1 is held by the magnet.
								bool ballIsHelp = smBalls[ElneNia.BALL_1][OBJ_STATE_OFFSET] == OBJ_STATE_BALL_MAGNET_ACTIVATED;
								bool ballOnLeftIn1stFrame = isBallInRestrictedArea(true, true, deltaPxl);
								bool ballOnRightIn1stFrame = isBallInRestrictedArea(true, false, deltaPxl);
								bool ballOnHelpLeftIn1stFrame = isBallInRestrictedArea(false, true, deltaPxl);
								bool ballOnHelpRightIn1stFrame = isBallInRestrictedArea(false, false, deltaPxl);

								// When the ball is not magnet-held, the paddle moves and
								// accelerates if, in its direction of travel, either its next
								// position stays out of the restricted area, or there is a single
								// paddle and no ball in the Help area, or no ball is in either
								// area.
								if (a_obj[OBJ_VX_OFFSET] < 0 && (!paddleOnLeftInNextFrame && !ballIsHelp || (!has2Paddles && !ballIsHelp && !ballOnHelpLeft || !ballIsHelp && !ballOnLeft && !ballOnHelpLeft)) ||
									a_obj[OBJ_VX_OFFSET] > 0 && (!paddleOnRightInNextFrame && !ballIsHelp || (!has2Paddles && !ballIsHelp && !ballOnHelpRight || !ballIsHelp && !ballOnRight && !ballOnHelpRight)))
								{
									a_obj[OBJ_X_OFFSET] += deltaPxl;
									a_obj[OBJ_VX_OFFSET] += smPaddleAcceleration * a_deltaTime >> 10;
								}
								else
								{
									if (a_obj[OBJ_VX_OFFSET] < 0 && paddleOnLeftInNextFrame && !ballIsHelp
										&& (has2Paddles && ballOnLeft || ballOnHelpLeft))
									{
										// Otherwise the paddle is parked a ball width plus 30 from
										// the edge; the right side also subtracts the paddle
										// width.
										a_obj[OBJ_X_OFFSET] = BALL_WIDTH + 30;	// not a typo: it's based on the ball width
									}
									else if (a_obj[OBJ_VX_OFFSET] > 0 && paddleOnRightInNextFrame && !ballIsHelp
										&& (has2Paddles && ballOnRight || ballOnHelpRight))
									{
										a_obj[OBJ_X_OFFSET] = PLAYFIELD_W * PHYSICS_BLOCK_WIDTH - a_obj[OBJ_COL_RECT_WIDTH_OFFSET] - BALL_WIDTH - 30;	// not a typo: it's based on the ball width
									}
									else if (a_obj[OBJ_VX_OFFSET] < 0 && ballIsHelp
										&& (ballOnHelpLeftIn1stFrame || has2Paddles && ballOnLeftIn1stFrame))
									{
										// With the magnet active, the parking spot comes from ball
										// 1's radius and temp entries plus 60.
										a_obj[OBJ_X_OFFSET] = smBalls[ElneNia.BALL_1][OBJ_RADIUS_OFFSET] - smBalls[ElneNia.BALL_1][OBJ_TEMP_OFFSET] + 60;
									}
									else if (a_obj[OBJ_VX_OFFSET] > 0 && ballIsHelp
										&& (ballOnHelpRightIn1stFrame || has2Paddles && ballOnRightIn1stFrame))
									{
										a_obj[OBJ_X_OFFSET] = PLAYFIELD_W * PHYSICS_BLOCK_WIDTH - (smBalls[ElneNia.BALL_1][OBJ_RADIUS_OFFSET] + smBalls[ElneNia.BALL_1][OBJ_TEMP_OFFSET] + 60);
									}
									else if (a_obj[OBJ_VX_OFFSET] < 0 && (!paddleOnLeftInNextFrame && ballIsHelp != false || (!has2Paddles && ballIsHelp != false && !ballOnHelpLeftIn1stFrame || ballIsHelp && !ballOnLeftIn1stFrame && !ballOnHelpLeftIn1stFrame)) ||
										a_obj[OBJ_VX_OFFSET] > 0 && (!paddleOnRightInNextFrame && ballIsHelp != false || (!has2Paddles && ballIsHelp != false && !ballOnHelpRightIn1stFrame || ballIsHelp && !ballOnRightIn1stFrame && !ballOnHelpRightIn1stFrame)))
									{
										a_obj[OBJ_X_OFFSET] += deltaPxl;
										a_obj[OBJ_VX_OFFSET] += smPaddleAcceleration * a_deltaTime >> 10;
									}
								}
							}
							else
							{
								// With no input the speed drops to minimum in the same sign; a
								// speed of 0 becomes negative.
								a_obj[OBJ_VX_OFFSET] = ((a_obj[OBJ_VX_OFFSET] > 0) ? 1 : -1) * PADDLE_MIN_SPEED;
							}

							// A move event (left, right or none) is queued on every active frame.
							if (switch1)
							{
								addEvent(EVENT_PADDLE_MOVE, PADDLE_MOVE_LEFT, 0);
							}
							else if (switch2)
							{
								addEvent(EVENT_PADDLE_MOVE, PADDLE_MOVE_RIGHT, 0);
							}
							else
							{
								addEvent(EVENT_PADDLE_MOVE, PADDLE_MOVE_NONE, 0);
							}

						// The paddle may normally hang half its width past either edge. While ball
						// 0 follows it, the paddle stays fully on the left and keeps width plus 30
						// from the right edge. Example for a 200-wide paddle: the normal range is
						// [-100, field - 100], and while following it is [0, field - 230].
						int balanceFromLeft = a_obj[OBJ_COL_RECT_WIDTH_OFFSET] / 2;
						int balanceFromRight = a_obj[OBJ_COL_RECT_WIDTH_OFFSET] / 2;

						for (int i = 0; i < 1; ++i)
						{
							if (smBalls[i][OBJ_STATE_OFFSET] == OBJ_STATE_BALL_FOLLOWS_PADDLE
								|| smBalls[i][OBJ_STATE_OFFSET] == OBJ_STATE_BALL_MAGNET_ACTIVATED)
							{
								// A held or magnet-caught ball resets the idle power-up timer;
								// only ball 0 is checked.
								smIdlePowerUpTimer = 0;
							}

							if (smBalls[i][OBJ_STATE_OFFSET] == OBJ_STATE_BALL_FOLLOWS_PADDLE)
							{
								balanceFromLeft = 0;
								balanceFromRight = a_obj[OBJ_COL_RECT_WIDTH_OFFSET] + 30;
								break;
							}
						}

						if (a_obj[OBJ_X_OFFSET] < -balanceFromLeft)
						{
							a_obj[OBJ_X_OFFSET] = -balanceFromLeft;
						}
						else if (a_obj[OBJ_X_OFFSET] > PHYSICS_BLOCK_WIDTH * PLAYFIELD_W - balanceFromRight)
						{
							a_obj[OBJ_X_OFFSET] = PHYSICS_BLOCK_WIDTH * PLAYFIELD_W - balanceFromRight;
						}

						// Caps speed in either direction at PADDLE_DEFAULT_SPEED.
						if (Math.Abs(a_obj[OBJ_VX_OFFSET]) > PADDLE_DEFAULT_SPEED)
						{
							a_obj[OBJ_VX_OFFSET] = ((a_obj[OBJ_VX_OFFSET] > 0) ? 1 : -1) * PADDLE_DEFAULT_SPEED;
						}
					}
					break;
				case OBJ_STATE_PADDLE_HIT_ON_THE_SIDE:
					{
						// After a side hit the paddle does not move until its timer passes the
						// animation time. It then returns to active at minimum speed, keeping its
						// direction.
						if (a_obj[OBJ_TIMER_OFFSET] > Tuner.BALL_HIT_ANIMATION_TIME)
						{
							a_obj[OBJ_STATE_OFFSET] = OBJ_STATE_ACTIVE;
							a_obj[OBJ_VX_OFFSET] = ((a_obj[OBJ_VX_OFFSET] > 0) ? 1 : -1) * PADDLE_MIN_SPEED;
						}
						else
							a_obj[OBJ_TIMER_OFFSET] += a_deltaTime;
					}
					break;
			}
			}
			else
			{
				// Test mode without the override centres the primary paddle under ball 1.
				a_obj[OBJ_X_OFFSET] = smBalls[ElneNia.BALL_1][OBJ_X_OFFSET] - a_obj[OBJ_COL_RECT_WIDTH_OFFSET] / 2;
			}
		}
		else
		{
			a_obj[OBJ_X_OFFSET] = smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_X_OFFSET];
			a_obj[OBJ_VX_OFFSET] = smPaddle[OBJ_PRIMARY_PADDLE_INDEX][OBJ_VX_OFFSET];
		}
	}
}
