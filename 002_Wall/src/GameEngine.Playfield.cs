using System;

public partial class GameEngine
{
	/**
	 * Update rocket array. Including a_dt, since the rocket is throttled.
	 *
	 */
	private static int updateRocket(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0; // no event

		/* Update rockets. */
			int element = smRockets[a_powerUpIndex][0];

			bool GetBit;
			int bits;

			GetBit = (bool)(((element >> 31) & ROCKET_ACTV_MASK) == 1);

			/* Only animate rockets that are shot. */
			if (GetBit) {
				bits = ((element >> 16) & ROCKET_STAT_MASK);

				/* Animate rockets. */
				if (bits == 1) {
					/* Rocket is flying off the screen. */
					smRockets[a_powerUpIndex][2] = smRockets[a_powerUpIndex][3];
					// Speeds are scaled by dt and shifted right by 10, a divide by 1024. For
					// example, a velocity of 640 with dt 16 moves 10 units.
					smRockets[a_powerUpIndex][3] += (smRockets[a_powerUpIndex][4] * a_deltaTime) >> 10;
					smRockets[a_powerUpIndex][4] += (POWER_UP_ROCKET_ACCELERATION_OFFSET * a_deltaTime) >> 10;

					smRockets[a_powerUpIndex][5] -= a_deltaTime;

					// Once its lifetime goes below zero, the rocket is deactivated and leaves the
					// live count.
					if (smRockets[a_powerUpIndex][5] < 0) {
						bits = 3; // DEACTIVATED = 3
						smNumOfRockets--;
					}
				}
				else if (bits == 2) {
					/* Rocket has hit a tile, explode and deactivate. */
					bits = 3; // DEACTIVATED = 3
					smNumOfRockets--;
				}

				/* Update rocket state. */
				smRockets[a_powerUpIndex][0] = (element & ROCKET_STAT_NEG_MASK) | ((bits & ROCKET_STAT_MASK) << 16);
			}

		/* Unshake paddle. */
		if (smNumOfRockets == 0)
			smPaddle[0][2] ^= 0x800;

		return ret;
	}

	/**
	 * Update grenade array.
	 *
	 */
	private static int updateGrenade(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0; // no event

		/* Update grenades. */
			int element = smGrenades[a_powerUpIndex][0];

			int bits = ((element >> 16) & GRENADE_STAT_MASK);

			if (bits == 0) { // UNSPAWNED
				/* Get the current ball position. */
				smGrenades[a_powerUpIndex][1] = smBalls[a_powerUpIndex][4];
				smGrenades[a_powerUpIndex][2] = smBalls[a_powerUpIndex][5];
				smGrenades[a_powerUpIndex][5] += (POWER_UP_GRENADE_ANGLE_VELOCITY * a_deltaTime) >> 10;

				// The angle is taken modulo 256 before the sine and cosine lookups, and the
				// products are shifted right by 16. That turns the result into a radius-scaled
				// offset, so the grenade circles the ball.
				smGrenades[a_powerUpIndex][1] += (POWER_UP_GRENADE_MOVING_RADIUS * getCos(smGrenades[a_powerUpIndex][5] % 256)) >> 16;
				smGrenades[a_powerUpIndex][2] += (POWER_UP_GRENADE_MOVING_RADIUS * getSin(smGrenades[a_powerUpIndex][5] % 256)) >> 16;
			}
			else if (bits == 1) { // SPAWNED
				smGrenades[a_powerUpIndex][5] += (POWER_UP_GRENADE_ANGLE_VELOCITY * a_deltaTime) >> 10;

				/* Update grenade coordinates. */
				smGrenades[a_powerUpIndex][1] = smGrenades[a_powerUpIndex][3] + ((POWER_UP_GRENADE_MOVING_RADIUS * getCos(smGrenades[a_powerUpIndex][5] % 256)) >> 16);
				smGrenades[a_powerUpIndex][2] = smGrenades[a_powerUpIndex][4] + ((POWER_UP_GRENADE_MOVING_RADIUS * getSin(smGrenades[a_powerUpIndex][5] % 256)) >> 16);

				// Only the head grenade advances the shared timer, so it counts down once per
				// frame and not once per grenade. When it runs out, every spawned grenade
				// explodes.
				if (a_powerUpIndex == 0) { // GRENADE_INDEX_HEAD = 0
					smGrenadeTimer -= a_deltaTime;
				}

				/* Detonate grenade. */
				if (smGrenadeTimer < 0) {
					bits = 2; // EXPLODING = 2
				}
			}
			else if (bits == 3) { // DEACTIVATED = 3
				element = element & GRENADE_ACTV_NEG_MASK;

				/* Unshake paddle. */
				smPaddle[0][2] ^= OBJ_TYPE_PADDLE;
			}

			// Only the status field is replaced; the other bits of the element are kept.
			smGrenades[a_powerUpIndex][0] = (element & GRENADE_STAT_NEG_MASK) | ((bits & GRENADE_STAT_MASK) << 16);

		return ret;
	}

	/* Update the nuke power up. */
	private static int updateNuke(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0;

		/* Update nukes. */
			int element = smNukes[a_powerUpIndex][0];

			/* Are nukes armed and the playfield not scrolling? */
			if (((element >> 16) & NUKE_STAT_MASK) == 1 && smPlayfieldScrollingState == 0) {
				/* Get timer, and subtract by delta time. */
				int time = (element & NUKE_TIME_MASK) - a_deltaTime;

				/* Detonate the nuke on regular detonation, but part early when in TEST_MODE. */
				if (time < 0 || (TEST_MODE_ON && !smTestModeManualOverride)) {
					/* Deactivate nuke and fire event NUKE_DETONATION. */
					element &= NUKE_STAT_NEG_MASK;

					// Return value 64 signals the nuke detonation event to the caller.
					ret = 64;

					smNumOfNukes--;
				}
				else {
					/* Update nuke state time. */
					element = (element & NUKE_TIME_NEG_MASK) | (time & NUKE_TIME_MASK);
				}
			}

			/* Unshake paddle if this was the last nuke left. */
			if (smNumOfNukes == 0)
				smPaddle[0][2] ^= 64;

			smNukes[a_powerUpIndex][0] = element;

		return ret;
	}

	private static int updateSmartBomb(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0;

		/* Update smart bombs. */
			int element = smSmartBombs[a_powerUpIndex][0];

			int bits = ((element >> 24) & SMART_BOMB_STAT_MASK);

			if (((element >> 31) & SMART_BOMB_ACTV_MASK) != 0 && bits == 3) { // DEACTIVATED = 3
				element &= SMART_BOMB_ACTV_NEG_MASK;

				/* Remove bomb from active heap, and unshake paddle, if it is the last smart bomb left. */
				if ((--smNumOfSmartBombs) <= 0) {
					/* Mask out smart bomb from the paddle state. */
					if (a_powerUp == 7) {
						smPaddle[0][2] ^= 0x80;
					}
					else {
						smPaddle[0][2] ^= 0x100;
					}

					smNumOfInactiveSmartBombs = 0;
				}
			}

			smSmartBombs[a_powerUpIndex][0] = element;

		return ret;
	}

	/**
	 * This method doesn't need to know on which POI it is working on, since it doesn't have any visual representation.
	 *
	 */
	private static int updateUnstoppable(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0;

		/* Update Unstoppable. */
		smUnstoppableTime = java.lang.Math.max(0, smUnstoppableTime - a_deltaTime);

		if (smUnstoppableTime == 0) {
			smPaddle[0][2] ^= 1024;
		}

		return ret;
	}

	/**
	 * This method doesn't need to know on which POI it is working on, since it doesn't have any visual representation.
	 *
	 */
	private static int updateBallControl(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0;

		/* Update ball control. */
		smBallControlTime = java.lang.Math.max(0, (smBallControlTime - a_deltaTime));

		if (smBallControlTime == 0) {
			smPaddle[0][2] ^= 512;
		}
		else {
			int center = smPaddle[0][4] + (smPaddle[0][14] / 2);
			int control_angle_vel;
			int k;

			int i;
			// Only the first ball is steered.
			for (i = 0; i < 1; ++i) {
				// k is the ball's distance from the paddle centre, counted in block widths.
				// Because the turn grows with k squared and its sign is opposite to k, the ball is
				// steered back toward the centre, harder the farther out it is.
				k = ((smBalls[i][4]) - center) / PHYSICS_BLOCK_WIDTH;
				control_angle_vel = (k > 0 ? -1 : 1) * ((k * k * POWER_UP_BALL_CONTROL_K * a_deltaTime) >> 10);
				control_angle_vel = java.lang.Math.min(control_angle_vel, 5 * smBallSpeed);

				smBalls[i][10] = control_angle_vel;
			}
		}


		return ret;
	}

	/**
	 * Mix PowerUp, on a different POI.
	 *
	 */
	private static int updateMix(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0;

		// This is true only on the frame where the timer crosses a multiple of the step time. For
		// example, with a step of 500, time 1200 and dt 300, 1200/500 = 2 but 900/500 = 1, so a
		// shuffle happens.
		smMixStep = (bool)((smMixTime / POWER_UP_MIX_STEP_TIME) != ((smMixTime - a_deltaTime) / POWER_UP_MIX_STEP_TIME));

		smMixTime = java.lang.Math.max(0, smMixTime - a_deltaTime);

		if (smMixTime == 0) {
			/* On action power-ups we toggle the task id, so that
			 * when collected a second time, it will be deleted on that POI. */
			smMixStep = false;
			smPaddle[0][2] ^= 0x4000;
		}

		return ret;
	}

	private static int updateNx(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0;

		// The timer is clamped at zero, so the multiplier reset and the paddle bit change happen
		// when it reaches zero.
		smNxTime = java.lang.Math.max(0, smNxTime - a_deltaTime);

		if (smNxTime == 0) {
			smNxMultiplier = 1;

			/* Unshake paddle. */
			smPaddle[0][2] ^= (1 << a_powerUp);
		}

		return ret;
	}

	private static int updateMirror(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
	{
		int ret = 0;

		/* Update Reverse timer. */
		smReverseTime = java.lang.Math.max(0, smReverseTime - a_deltaTime);

		if (smReverseTime == 0) {
			smPaddle[0][2] ^= 0x100000;
		}

		return ret;
	}


	public static void initPlayfield()
	{
		smCollisionMaps = new int[PLAYFIELD_W][];

		int i;
		for (i = 0; i < PLAYFIELD_W; ++i)
			smCollisionMaps[i] = new int[PLAYFIELD_H];
	}

	/*
	 * All-in-one level generator.
	 */
	private static void initTower(int a_numOfPlayfields)
	{
		/* Calculate boss level percentage chance. */
		int m_boss_percentage = 0;

		switch (ElneNia.sm_difficulty) {
			case 1:
				/* 50% chance for boss level. */
				m_boss_percentage = 50;
				break;

			case 2:
				/* 50% chance for boss level. */
				m_boss_percentage = 50;
				break;

			case 3:
				/* 50% chance boss level. */
				m_boss_percentage = 50;
				break;

			case 4:
				/* 50% chance boss level. */
				m_boss_percentage = 50;
				break;
		}

		/* Check if this is a boss level. */
		smBossLevel = (bool)((smMinigameType == 3 ||
						smMinigameType == 2)
						? (false) : (true));

		/* Calculate of the amount of PlayFields in the level. */
		int _numOfPlayfields = (smBossLevel ? (a_numOfPlayfields - 1) : (a_numOfPlayfields));

		/* Generate minigame, if any. */
		int manualOffset = 0;

		if (smBossLevel) {
			if ((java.lang.Math.abs(smRand.nextInt()) % 100) < m_boss_percentage)
				manualOffset = initSnakePlayfield(_numOfPlayfields);
			else
				manualOffset = initSpaceInvadersPlayfield(_numOfPlayfields);
		}

		int start_index = Generator.getDifficulty();
		// -1 means no playfield gets the key. Otherwise the key goes into one playfield chosen at
		// random.
		int key_index = ((smMinigameType == 2 || smMinigameType == 3)
						? -1
						: (java.lang.Math.abs(smRand.nextInt()) % (_numOfPlayfields)));

		/* Generate and setup the level's playfields. */
		int i;
		// Each generator call returns how far the next playfield must be offset, so the playfields
		// are stacked one after another.
		for (i = 0; i < _numOfPlayfields; ++i)
			manualOffset += Generator.generate(i, manualOffset, start_index, i == key_index);

		if (TEST_MODE_ON)
			doSegmentSanityCheck(_numOfPlayfields);

		if (Generator.smGeneratorState == 5) {
			/* Reset generation state. */
			Generator.smGeneratorState = 0;
		}

		/* Calculate a random delay for the first PlayField, to make the game (slightly) different every time. */
		int spawnDelay = 0;

		/* The harder the mode, the longer we wait. */
		switch (ElneNia.sm_difficulty) {
			case 2:
				spawnDelay = 15;
				break;

			case 3:
				spawnDelay = 30;
				break;

			case 4:
				spawnDelay = 45;
				break;
		}

		/* Add some inconsistency. */
		spawnDelay += java.lang.Math.abs(smRand.nextInt()) % 15;

		/* Load all the playfields. */
		loadLevel(Toolkit.getResourceStream(65538), spawnDelay, a_numOfPlayfields, manualOffset, true);
		smNumOfPlayfields = a_numOfPlayfields;
	}

	/* Set the currenly active playfield for processing. */
	private static void setPlayfield(int a_poi)
	{
		/* Set the current selected playfield. */
		smSOI = a_poi;

		/* Number of layers Span Of Interest. */
		smNumOfLayersInSOI = 1;
		/* Number of alive tiles in the Span Of Interest. */
		smNumOfTilesInSOI = smLayersMetadata[smSOI][2];

		/* Current state of the selected POI. */
		smPlayfieldState = 1;

		/* Current type of the selected POI. */
		if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2) {
			smPlayfieldType = smLayersMetadata[smSOI][0];
		}
		else {
			// From level 60 on, outside the branch above, the playfield is forced to type 1.
			smPlayfieldType = (ElneNia.sm_currentLevel >= 60 ? 1 : smLayersMetadata[smSOI][0]);
		}

		/* Background music selection. */
		if (Statics.USE_SOUND && Statics.PLAY_INGAME_MUSIC) {
			int _nextMusic = smSelectedIngameMusic;

			if (!smMinigameIntro) {
				if (smPlayfieldType == 3 || smPlayfieldType == 1 || smPlayfieldType == 2) {
					_nextMusic = 327680;
				}
			}

			// Music is restarted only when the track changes, so a running track is not cut off.
			if (smCurrentIngameMusic != _nextMusic) {
				smCurrentIngameMusic = _nextMusic;
				Toolkit.playMusic(_nextMusic, -1);
			}
		}

		/*
		 * PlayField setup
		 */
		initBricks();
		initCollisionMaps(smSOI);
	}

	private static void initBricks()
	{
		/* We can only have one of each move interesting collectables. */
		bool bKeyInSOI = false;
		int start = smLayersMetadata[smSOI][7];
		int count = smLayersMetadata[smSOI][1];

		smKeyTileExistsInCurrentPlayfield = false;
		smKeyTileReference = -1;
		smBonusTileExistsInCurrentPlayfield = false;
		smBonusTileReference = -1;

		int i;
		for (i = start; i < (start + count); ++i) {
			int element = smTileVector[i];

			/* Set new state - alive tile. */
			element = setTileSimplexState(element, 0);
			element = setTileSimplexTime(element, 0);

			/* Gather Tiles info. */
			/* Key. */
			if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2) {
				// A dead key tile is brought back and counted again as alive. That way the key is
				// always present in this playfield.
				if (getTileSimplexType(element) == 1) {
					/* Revive key tile. */
					if (!isTileSimplexAlive(element)) {
						/* The alive tile count grows by the key tile. */
						smLayersMetadata[smSOI][2]++;

						/* Tile count has to change. */
						smNumOfTilesInSOI++;

						/* Revive tile. */
						element = setTileSimplexAlive(element);

						bKeyInSOI = true;
					}

					/* Key in SOI. */
					smKeyTileExistsInCurrentPlayfield = true;
					smKeyTileReference = i;
				}
				else if (getTileSimplexType(element) == 6) {
					if (isTileSimplexAlive(element)) {
						smBonusTileExistsInCurrentPlayfield = true;
						smBonusTileReference = i;
					}
				}
			}

			smTileVector[i] = element;
		}

		/* If the current layer is the last, and the key has not been collected, show PowerHead. */
		if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2 && smNumOfTilesInSOI == 1 && smKeyTileExistsInCurrentPlayfield) {
			if (bKeyInSOI) {
				/* Kill the key. */
				smTileVector[smKeyTileReference] = killTileSimplex(smTileVector[smKeyTileReference]);
				smKeyTileExistsInCurrentPlayfield = false;
				smKeyTileReference = -1;

				/* Add secondary paddle if in Ultimate mode, since we're going to get the PowerHead, and not enough space remains for the combinations. */
				if (!TEST_MODE_ON || smTestModeManualOverride) {
					addSecondaryPaddle();
				}

				/* Setup a new PlayField, with the PowerHead. */
				smPlayfieldState = 2;

				/* Don't need to use this anymore, since tiles are recalculated when a new layer comes. */
				smLayersMetadata[smSOI][2] = 0;
				smNumOfTilesInSOI = 0;
			}
		}
	}

	public static void initCollisionMaps(int a_poi)
	{
		int i, j;

		/* Reset array. */
		for (j = 0; j < PLAYFIELD_H; ++j) {
				for (i = 0; i < PLAYFIELD_W; ++i) {
				smCollisionMaps[i][j] = 0;
			}
		}

		int start = smLayersMetadata[a_poi][7];
		int count = smLayersMetadata[a_poi][1];

		/* Fill tile bi-dimensional array with tile indexes refering to each room in the PlayField.
		 * Allows for an tile:coordinate system, used for coordinate translation between tiles and real position. */
		for (i = start; i < (start + count); ++i) {
			int p_x = getTileSimplexXPos(smTileVector[i]);
			int p_y = getTileSimplexYPos(smTileVector[i]);

			// Dead tiles are left out, so their cells stay 0.
			if (!(isTileSimplexAlive(smTileVector[i]))) {
				/* Dead tiles don't collide. */
				continue;
			}

			// Bigger bricks fill two or four cells. Every cell holds the same tile index with its
			// own part type: 5 for one cell, 6 and 7 for two, and 8 to 11 for four.
			switch (getTileSimplexSize(smTileVector[i])) {
				case 3:
					smCollisionMaps[p_x + 1][p_y + 1] = collisionId(i, 11);
					smCollisionMaps[p_x + 0][p_y + 1] = collisionId(i, 10);
					smCollisionMaps[p_x + 1][p_y + 0] = collisionId(i, 9);
					smCollisionMaps[p_x + 0][p_y + 0] = collisionId(i, 8);
					break;

				case 2:
					smCollisionMaps[p_x + 1][p_y + 0] = collisionId(i, 7);
					smCollisionMaps[p_x + 0][p_y + 0] = collisionId(i, 6);
					break;

				case 1:
					smCollisionMaps[p_x + 0][p_y + 0] = collisionId(i, 5);
					break;
			}
		}
	}

	public static bool isInsideTileArea(int a_index, int a_x, int a_y)
	{
		int data = smLayersMetadata[smSOI][3];
		// The area is packed one byte each as x, y, width and height in blocks. Only y is moved by
		// the layer's vertical offset.
		int _x = ((data >> 24) & 0xFF) * PHYSICS_BLOCK_WIDTH;
		int _y = ((data >> 16) & 0xFF) * PHYSICS_BLOCK_HEIGHT + smLayersMetadata[smSOI][4];
		int _w = ((data >> 8) & 0xFF) * PHYSICS_BLOCK_WIDTH;
		int _h = ((data >> 0) & 0xFF) * PHYSICS_BLOCK_HEIGHT;

		/* Inside the tile volume, or outside of the playfield bounds. */
		return ((a_x >= _x) && (a_x <= (_x + _w)) && (a_y >= _y) && (a_y <= (_y + _h)) ||
						((a_x <= 0) || (a_x >= (PLAYFIELD_W * PHYSICS_BLOCK_WIDTH)) || ((a_y - smLayersMetadata[smSOI][4]) <= 0) || !((a_y - smLayersMetadata[smSOI][4]) < (PLAYFIELD_H * PHYSICS_BLOCK_HEIGHT))));
	}

	public static int getTileFromCollisionMap(int a_layer, int a_i, int a_j)
	{
		int ret = 0;

		// Rows are tested before columns, so a point off the grid on both axes reports the top or
		// bottom edge (3 or 4) rather than a side (1 or 2).
		if (a_j < 0) {
			ret = 3;
		}
		else if (a_j >= PLAYFIELD_H) {
			ret = 4;
		}
		else if (a_i < 0) {
			ret = 1;
		}
		else if (a_i >= PLAYFIELD_W) {
			ret = 2;
		}
		else {
			ret = smCollisionMaps[a_i][a_j];
		}

		return ret;
	}

	public static int removeTile(int a_layer, int a_ref, bool a_forcedRemove)
	{
		// The result is 0 when the tile is removed, 1 when a hit is used up from its counter, and
		// 2 when nothing changes.
		int ret = 2; // already deleted
		int element = smTileVector[a_ref];

		/* Only process if tile is alive (otherwise don't change any state). */
		if (isTileSimplexAlive(element)) {
			/* Snake special case, simply remove the tile since it is not processed elsewhere. */
			if (Statics.USE_SNAKE && smPlayfieldType == 1) {
				smTileVector[a_ref] = killTileSimplex(element);

				smSnakeTailIndex++;

				ret = 0; // success
			}
			else {
				int numOfBalls = getTileSimplexCounter(element);

				// Type 2 tiles leave only when forced, and they never change the alive count.
				if ((numOfBalls == 0 && (getTileSimplexType(element) != 2))
								|| a_forcedRemove) { /* Permanent tile/multiple hit tile with 0 remaining hits. */
					/* Tile count must shrink. */
					if (smNumOfTilesInSOI > 0 && getTileSimplexType(element) != 2) {
						smLayersMetadata[smSOI][2]--;
						smNumOfTilesInSOI--;
					}
				
					/* Change tile volume occupation. */
					int p_x = getTileSimplexXPos(element);
					int p_y = getTileSimplexYPos(element);

					switch (getTileSimplexSize(element)) {
						case 3:
							smCollisionMaps[p_x + 1][p_y + 1] = 0;
							smCollisionMaps[p_x + 0][p_y + 1] = 0;
							smCollisionMaps[p_x + 1][p_y + 0] = 0;
							smCollisionMaps[p_x + 0][p_y + 0] = 0;
							break;

						case 2:
							smCollisionMaps[p_x + 1][p_y + 0] = 0;
							smCollisionMaps[p_x + 0][p_y + 0] = 0;
							break;

						case 1:
							smCollisionMaps[p_x + 0][p_y + 0] = 0;
							break;

						default:
							break;
					}

					smTileVector[a_ref] = killTileSimplex(element);

					ret = 0; // success
				}
				else if (numOfBalls != 0 && getTileSimplexType(element) != 2) { /* Tile with counter: decrement and go on. */
					smTileVector[a_ref] = setTileSimplexCounter(element, --(numOfBalls));

					ret = 1; // continued
				}
			}
		}

		return ret;
	}

	public static int getReferenceFromCollisionId(int a_element)
	{
		return ((a_element >> 16) & 0xFFFF);
	}

	public static int getTypeFromCollisionId(int a_element)
	{
		return (a_element & 0xFFFF);
	}

	public static int collisionId(int a_ref, int a_colType)
	{
		// The tile index goes in the upper 16 bits and the collision type in the lower 16. For
		// example, tile 5 with type 8 packs to 0x50008. The index must stay below 32768 to keep
		// the result positive.
		return ((a_ref << 16) | (a_colType));
	}

	public static void updatePlayfield(int a_deltaTime)
	{
		// Tile animation timers count 250 ms ticks, not milliseconds, so they only advance on that
		// tick.
		if (sm250msTick) {
			int start = smLayersMetadata[smSOI][7];
			int count = smLayersMetadata[smSOI][1];

			int first, next;
			int ii;
			bool tileTimerOff;

			/* Sweep through all tiles in the PlayField. */
			int i;
			for (i = start; i < (start + count); ++i) {
				int element = smTileVector[i];

				/* Don't update if the tile is not alive. */
				if (!(isTileSimplexAlive(element))) {
					continue;
				}

				/* Store current state and animation state. */
				first = getTileSimplexState(element);

				/* Decrement the animation timer. */
				next = java.lang.Math.max((getTileSimplexTime(element) - 1), 0);
				tileTimerOff = next == 0;
				element = setTileSimplexTime(element, next);

				ii = first;

				switch (ii) {
					/* Ready for animation: flash once the timer runs out. */
					case 1:
						if (tileTimerOff) {
							element = setTileSimplexState(element, 2);
						}
						break;

					/* Tile flash animation. */
					case 2:
						element = setTileSimplexState(element, 0);
						break;

					/* Freeze state animation. */
					case 3:
						if (tileTimerOff) {
							// ~3 & 4 is 4, so a frozen tile moves on to the blinking state and its
							// timer is reloaded to 20 ticks. These ticks come only on the 250 ms
							// tick, so 20 ticks is about 5 seconds.
							element = setTileSimplexState(element, ~(first) & 4);
							element = setTileSimplexTime(element, 0x14);
						}
						break;

					/* Tile blinking freeze animation. */
					case 4:
						if (tileTimerOff) {
							element = setTileSimplexState(element, 0);
						}
						break;
				}

				// An event is raised only when the state actually changes, so listeners never see
				// a repeated state.
				if (first != getTileSimplexState(element)) {
					addEvent(GameEngine.EVENT_STATE_CHANGE_TILE, getTileSimplexState(element), i);
				}

				smTileVector[i] = element;
			}
		}

		switch (smPlayfieldType) {
			case 0:
			case 3:
				/* Arkanoid PlayField. */
				updateArkanoid(a_deltaTime);
				break;

			case 1:
				if (Statics.USE_SNAKE) {
					/* Snake PlayField. */
					updateSnake(a_deltaTime);
				}
				break;

			case 2:
				if (USE_SPACE_INVADERS) {
					updateSpaceInvaders(a_deltaTime);
				}
				break;
		}
	}

	public static bool collides(int[] a_col, int a_x0, int a_y0, int a_x1, int a_y1, bool a_tileAreaCheck)
	{
		int x0 = a_x0;
		int y0 = a_y0;

		int x = x0;
		int y = y0;

		int x_h = x0;
		int y_h = y0;

		int x_v = x0;
		int y_v = y0;

		int dx = a_x1 - a_x0;
		int dy = a_y1 - a_y0;

		int sx = (dx >= 0) ? PHYSICS_BLOCK_WIDTH : -PHYSICS_BLOCK_WIDTH;
		int sy = (dy >= 0) ? PHYSICS_BLOCK_HEIGHT : -PHYSICS_BLOCK_HEIGHT;

		int mapx;
		int mapy;

		int p_x = 0;
		int p_y = 0;

		bool h_final;
		bool v_final;
		bool done = false;
		bool results = false;

		/* Check to see if the ball is inside a tile layer. */
		if (a_tileAreaCheck) {
			int i;
			for (i = 0; i < 1; ++i) {
				if (isInsideTileArea(i, a_x0, a_y0) || isInsideTileArea(0, a_x1, a_y1)) {
					results = true;
					break;
				}
			}

			if (!results) {
				return false;
			}
		}

		if (smLayersMetadata[smSOI][0] == 1 || smLayersMetadata[smSOI][0] == 2) {
			/* Check whether the ball starts inside a tile. */
			int bx = x0;
			int by = y0 - smLayersMetadata[smSOI][4];

			// Only a start point strictly inside a cell, on neither a column nor a row border, is
			// tested. A point on a border is left to the path walk below.
			if ((bx % PHYSICS_BLOCK_WIDTH) != 0 && (by % PHYSICS_BLOCK_HEIGHT) != 0) {
				p_x = getTileIndex(bx, PHYSICS_BLOCK_WIDTH);
				p_y = getTileIndex(by, PHYSICS_BLOCK_HEIGHT);

				int element = getTileFromCollisionMap(0, p_x, p_y);
				int type = getTypeFromCollisionId(element);

				// Types 1 to 4 mark the playfield edges and 5 to 11 mark brick cells. Only a real
				// brick counts as the ball starting inside something.
				if (type > 4) {
					if (smLayersMetadata[smSOI][0] == 1) {
						setCollisionInfo(a_col, 0, a_x1, a_y1, 0, PHYSICS_UNIT_LENGTH, 0, 0);
					}
					else {
						setCollisionInfo(a_col, 0, a_x0, a_y0, 0, PHYSICS_UNIT_LENGTH, 0, 0);
					}

					a_col[7] = element;

					return true;
				}
			}
		}

		if (dy != 0) {
			// Find where the path first meets a row border. Along this line, x is worked out from
			// y by integer division, which truncates toward zero. It is reached only when dy is
			// not zero, so the division is defined.
			y_h = getFirstTileBorder(a_y0, PHYSICS_BLOCK_HEIGHT, dy > 0);
			x_h = (a_x1 - a_x0) * (y_h - a_y0) / (a_y1 - a_y0) + a_x0;
		}

		if (dx != 0) {
			x_v = getFirstTileBorder(a_x0, PHYSICS_BLOCK_WIDTH, dx > 0);
			y_v = (a_y1 - a_y0) * (x_v - a_x0) / (a_x1 - a_x0) + a_y0;
		}

		/* The following 'while' loop goes through the tiles and makes the tile search,
		 * checking if there are approaching tiles at the moving ball's route. */
		while (x != a_x1 || y != a_y1) {
			x0 = x;
			y0 = y;

			h_final = false;
			v_final = false;

			/* Orientation. */
			/* Vertical. */
			if (dx == 0 || (dy != 0 && java.lang.Math.abs(a_x0 - x_h) <= java.lang.Math.abs(a_x0 - x_v) && java.lang.Math.abs(a_y0 - y_h) <= java.lang.Math.abs(a_y0 - y_v))) {
				x = x_h;
				y = y_h;
				h_final = true;
			}

			/* Horizontal. */
			if (dy == 0 || (dx != 0 && java.lang.Math.abs(a_x0 - x_h) >= java.lang.Math.abs(a_x0 - x_v) && java.lang.Math.abs(a_y0 - y_h) >= java.lang.Math.abs(a_y0 - y_v))) {
				x = x_v;
				y = y_v;
				v_final = true;
			}

			// Move only the crossing just used on by one whole cell, so that the other crossing is
			// still waiting for the next pass.
			y_h = h_final ? y_h + sy : y_h;
			x_h = h_final ? ((a_x1 - a_x0) * (y_h - a_y0) / (a_y1 - a_y0) + a_x0) : x_h;
			x_v = v_final ? x_v + sx : x_v;
			y_v = v_final ? ((a_y1 - a_y0) * (x_v - a_x0) / (a_x1 - a_x0) + a_y0) : y_v;

			/* Diagonal limit. */
			if ((java.lang.Math.abs(x - a_x0) > java.lang.Math.abs(a_x1 - a_x0))
							|| (java.lang.Math.abs(y - a_y0) > java.lang.Math.abs(a_y1 - a_y0))) {
				/* Lower threshold. */
				x = a_x1;
				y = a_y1;
			}

			/* Colision test loop. */
			mapy = (h_final && v_final != false) ? y0 : y;

			do {
				mapx = getTileIndex(x, PHYSICS_BLOCK_WIDTH, dx > 0);
				p_y = getTileIndex((mapy - smLayersMetadata[smSOI][4]), PHYSICS_BLOCK_HEIGHT, dy > 0);

				int mapIdx = getTileFromCollisionMap(0, mapx, p_y);
				int type = getTypeFromCollisionId(mapIdx);

				if (type != 0) { /* Hit Zero, means no Tile collidable here. */
					done = tileCollisionCheck(a_col, mapx * PHYSICS_BLOCK_WIDTH, p_y * PHYSICS_BLOCK_HEIGHT + smLayersMetadata[smSOI][4], x0 - mapx * PHYSICS_BLOCK_WIDTH, y0 - (p_y * PHYSICS_BLOCK_HEIGHT + smLayersMetadata[smSOI][4]), x - mapx * PHYSICS_BLOCK_WIDTH, mapy - (p_y * PHYSICS_BLOCK_HEIGHT + smLayersMetadata[smSOI][4]), type);
				}

				/* Collision found. */
				if (done && a_col != null) {
					/* Store the squared distance to the interception point. */
					int _x = (a_col[1] - a_x0);
					int _y = (a_col[2] - a_y0);

					// The squared distance from the start to the hit point is stored so callers
					// can compare several hits without a square root. For example, a hit 3 units
					// across and 4 down gives 25.
					a_col[0] = (_x * _x) + (_y * _y);
					a_col[7] = mapIdx;

					break;
				}

				if (mapy == y) {
					break;
				}

				mapy = y;
			}
			while (true);

			if (done) {
				return true;
			}
		}

		return false;
	}

	private static int getFirstTileBorder(int x, int length, bool inc)
	{
		// This returns the first multiple of length reached when moving in the given direction,
		// and a point already on a border returns itself. With length 10: x=25 moving up gives 30
		// and moving down gives 20. x=30 moving up stays 30. x=-25 moving down gives -30.
		int sign = (x >= 0) ? 1 : -1;

		if ((x >= 0 && !inc) || (x < 0 && inc != false)) {
			return x / length * length;
		}

		return ((x - sign) / length + sign) * length;
	}

	public static int getTileIndex(int x, int length, bool inc)
	{
		// Moving in the positive direction, a point exactly on a border belongs to the cell behind
		// it. With length 10, x=30 gives cell 2 when inc is true and cell 3 when it is false.
		// Negative x is shifted by -1 because division truncates toward zero, so x=-5 gives cell
		// -1.
		if (x >= 0) {
			if (inc) {
				return (x - 1) / length;
			}

			return x / length;
		}

		if (inc) {
			return (x - 0) / length - 1;
		}

		return (x + 1) / length - 1;
	}

	public static int getTileIndex(int x, int length)
	{
		// Division truncates toward zero, so negative x needs a -1 to land in the cell to the
		// left. For example, x=-5 with length 10 gives cell -1.
		if (x >= 0) {
			return x / length;
		}

		return (x - 0) / length - 1;
	}

	public static int playfieldToWorld(int a_index, int a_value, bool a_horizontal)
	{
		return (a_horizontal) ? (PHYSICS_BLOCK_WIDTH * a_value) : (smLayersMetadata[a_index][4] + PHYSICS_BLOCK_HEIGHT * a_value);
	}

	public static int worldToPlayfield(int a_value, bool a_horizontal)
	{
		// Vertical positions are turned into rows across all stacked playfields, so the current
		// playfield's first row is added.
		return (a_horizontal) ? (a_value / PHYSICS_BLOCK_WIDTH) : (a_value / PHYSICS_BLOCK_HEIGHT + smSOI * PLAYFIELD_H);
	}

	public static void updateArkanoid(int a_deltaTime)
	{
		/* Special case for for powerup "mix". */
		if (Statics.USE_POWERUP_MIX && smMixStep) {
			// With three or fewer bricks the shuffle is skipped.
			if (smNumOfTilesInSOI > 3) { // Only if there are 4 or more bricks. This way, we always have at least 1 brick per size.
				/* Always three types - randomly select two of them to swap positions. */
				int[] typeCount = new int[3];

				/* Calculate number of tiles of each size. */
				int start = smLayersMetadata[smSOI][7];
				int count = smLayersMetadata[smSOI][1];

				int i;
				for (i = start; i < (start + count); ++i) {
					if (isTileSimplexAlive(smTileVector[i]) && getTileSimplexType(smTileVector[i]) != 2) {
						/* None of the tiles removed. */
						switch (getTileSimplexSize(smTileVector[i])) {
							case 1:
								typeCount[0]++;
								break;
							case 2:
								typeCount[1]++;
								break;
							case 3:
								typeCount[2]++;
								break;
						}
					}
				}

				/* Randomly select tile types that will be swapped. */
				int type0 = java.lang.Math.abs(smRand.nextInt()) % 3;
				// Adding 1 or 2 modulo 3 means type1 always differs from type0.
				int type1 = (type0 + (java.lang.Math.abs(smRand.nextInt()) % 2 + 1)) % 3;
				// type2 is the one size left over. The pair sums 1, 2 and 3 belong to (0,1), (0,2)
				// and (1,2), leaving 2, 1 and 0 in turn.
				int type2 = ((type0 + type1 == 3) ? 0 : ((type0 + type1 == 2) ? 1 : 2));

				/* Randomly select the ordering of the type swap use. */
				int[] orderOfTypes = new int[] {type0 + 1, type1 + 1, type2 + 1};

				int j;
				for (j = 0; j < 3; j++) {
					/* Only apply if more than two tiles of that type. */
					int tcType = typeCount[orderOfTypes[j] - 1];

					// Only one size is shuffled per step; the break below ends the loop after the
					// first size that has at least three bricks.
					if (tcType > 2) {
						int a = java.lang.Math.abs(smRand.nextInt()) % tcType;
						// b is a plus an offset from 1 to tcType-2, modulo tcType, so b never
						// equals a. Because tcType is above 2, the modulus is never zero.
						int b = (a + (java.lang.Math.abs(smRand.nextInt()) % (tcType - 2) + 1)) % tcType;

						int tileA = 0;
						int tileB = 0;
						int numTilePass = 0;

						int iii;
						for (iii = start; iii < (start + count); ++iii) {
							int element = smTileVector[iii];

							if (isTileSimplexAlive(element) && getTileSimplexType(element) != 2 && getTileSimplexSize(element) == orderOfTypes[j]) {
								/* Store index for tile to get swapped. */
								if (a == numTilePass) {
									tileA = iii;
								}
								else if (b == numTilePass) {
									tileB = iii;
								}

								numTilePass++;
							}
						}

						/* Swap coordinates. */
						int pax = getTileSimplexXPos(smTileVector[tileA]);
						int pay = getTileSimplexYPos(smTileVector[tileA]);
						int pbx = getTileSimplexXPos(smTileVector[tileB]);
						int pby = getTileSimplexYPos(smTileVector[tileB]);

						smTileVector[tileA] = setTileSimplexXPos(smTileVector[tileA], pbx);
						smTileVector[tileA] = setTileSimplexYPos(smTileVector[tileA], pby);
						smTileVector[tileB] = setTileSimplexXPos(smTileVector[tileB], pax);
						smTileVector[tileB] = setTileSimplexYPos(smTileVector[tileB], pay);

						/* Change & update collision map. */
						addEvent(GameEngine.EVENT_STATE_CHANGE_TILE, 5, tileA);
						addEvent(GameEngine.EVENT_STATE_CHANGE_TILE, 5, tileB);

						// Bricks have moved, so the whole collision grid is rebuilt from their new
						// positions.
						initCollisionMaps(smSOI);
						break;
					}
				}
			}
		}
	}
}
