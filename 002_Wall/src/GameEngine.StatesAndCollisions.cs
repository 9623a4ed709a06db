/*
 * Runs the per-state work of the minigame state machine and reacts to collisions between balls,
 * paddles, power-up boxes, power-up objects and tiles. The state handlers share the static timers
 * smStateTime and smStateDuration. Once the time equals the duration, a handler writes a new
 * smMinigameState, a fresh duration and a zeroed time, so the next state starts its clock from
 * zero. The collision handlers split a compressed collision id into a type and a tile reference,
 * then queue events through addEvent, remove tiles through handleTileRemoval, or switch the state
 * machine directly. The active playfield's tiles sit in one slice of smTileVector, which starts at
 * smLayersMetadata[smSOI][7] and holds smLayersMetadata[smSOI][1] tiles.
 */
using System;
public partial class GameEngine
{
/// <summary>
/// Applies the playfield switch chosen by smPlayfieldScrollingState and moves the camera and paddle
/// onto the new layer. It then enters minigame state 4, using the time left in the current state as
/// both the state and camera duration.
/// </summary>
private static void handleStateChangePlayfield(int a_deltaTime)
{
if (Statics.INCLUDE_ULTIMATE_MODE) {
switch (smPlayfieldScrollingState)
{
case 1:
// Scrolling up wraps past the last playfield; e.g. with 5 playfields, index 4 becomes 0.
smSOI = (smSOI + 1) % smNumOfPlayfields;
checkAndAddAchievement(9);
checkAndAddAchievement(0);
checkAndAddAchievement(1);
checkAndAddAchievement(2);
checkAndAddAchievement(3);
// Only the first arrival at a new highest playfield in game mode 3 grants the time extension,
// because smPlayfieldReachedInTimeAttack is raised to smSOI at the same moment.
if (ElneNia.sm_currentGameMode == 3 && smSOI > smPlayfieldReachedInTimeAttack)
{
smPlayfieldReachedInTimeAttack = smSOI;
smTimeDelta += smTimeExtensionForGoingUp;
addEvent(GameEngine.EVENT_TIME_EXTENDED_BACKGROUND, smStateDuration, smTimeExtensionForGoingUp);
}
if (GameEngine.TEST_MODE_ON)
{
GameEngine.smTestModeLevelCounter++;
}
break;
case 2:
smSOI = (smSOI - 1) % smNumOfPlayfields;
break;

case 4:
// Case 4 remembers the current playfield and loads the extra layer at index smNumOfPlayfields, one
// past the regular ones; case 3 returns to the remembered playfield and reinitialises it.
smCurrentPlayfield = smSOI;
smSOI = smNumOfPlayfields;
initObjects(smSOI, true, true);
break;

case 3:
smSOI = smCurrentPlayfield;
initObjects(smSOI, true, true);
break;
}
}
setPlayfield(smSOI);
// These flags depend on the playfield type of the layer just set, so setPlayfield must run first.
handlePowerUpClear(false, smPlayfieldType == 1 || smPlayfieldType == 2, smPlayfieldType == 1, false);
// Scrolling up or down outside game mode 2 moves the camera with mode 1 and resets the ball speed;
// every other case uses camera mode 2.
if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2 && (smPlayfieldScrollingState == 1 || smPlayfieldScrollingState == 2))
{
if (ElneNia.sm_currentGameMode == 1)
{
// Tower height is the base height plus the playfield index, and it can only raise the recorded
// highest level.
int tempHeight = ElneNia.sm_revolutionTowerBaseHeight + smSOI;
if (ElneNia.sm_highestTowerLevel < tempHeight)
{
ElneNia.sm_highestTowerLevel = tempHeight;
}
}
smCameraTargetY = smLayersMetadata[smSOI][4];
smCameraMode = 1;
// Rescales ball 0 to speed smBallSpeed at scale factor 1. The magnitude is the square root of the
// squared velocity times PHYSICS_UNIT_LENGTH, and each component becomes factor * speed *
// component / magnitude, shifted right by 3 (divided by 8).
int ballVel = dot(smBalls[0][6], smBalls[0][7], smBalls[0][6], smBalls[0][7]) * GameEngine.PHYSICS_UNIT_LENGTH;
int ballSpeedTileHit = sqrt(ballVel);
smBallSpeedScaleFactorOld = smBallSpeedScaleFactor;
smBallSpeedScaleFactor = 1;
smBalls[0][6] = smBallSpeedScaleFactor * smBallSpeed * smBalls[0][6] / ballSpeedTileHit >> 3;
smBalls[0][7] = smBallSpeedScaleFactor * smBallSpeed * smBalls[0][7] / ballSpeedTileHit >> 3;
}
else
{
smCameraTargetY = smLayersMetadata[smSOI][4];
smCameraMode = 2;
}
if (ElneNia.sm_currentGameMode == 1 && Statics.CHANGE_ONLY_REVOLUTION_MODE_FIELD_AND_PADDLE == true)
{
// Paddle y is the layer top (metadata entry 4) plus its block-row distance from the playfield
// bottom plus a fixed offset.
smPaddle[0][5] = smLayersMetadata[smSOI][4] + PHYSICS_BLOCK_HEIGHT * (GameEngine.PLAYFIELD_H - GameEngine.PADDLE_OFFSET_Y) + GameEngine.LOWER_PADDLE_Y_OFFSET;
}
else
{
smPaddle[0][5] = smLayersMetadata[smSOI][4] + PHYSICS_BLOCK_HEIGHT * (GameEngine.PLAYFIELD_H - GameEngine.PADDLE_OFFSET_Y) + GameEngine.LOWER_PADDLE_Y_OFFSET;
}
if (smPlayfieldState != 2)
{
smPaddle[1][1] = 0;
}
smMinigameState = 4;
// Stays at least 1 even when a_deltaTime exceeds the remaining time; e.g. 1000 - 16 gives 984,
// while 10 - 16 gives 1.
smCameraMoveDuration = smStateDuration = Math.Max(1, smStateDuration - a_deltaTime);
smStateTime = smCameraMoveTime = 0;
}
/// <summary>
/// When the timer expires, switches to the state and duration kept in smMinigameStateDeferred and
/// smStateDurationDeferred, as handleBallTile stores on the last tower playfield. It then resets
/// the deferral to state 4 with duration 0.
/// </summary>
private static void handleStatePlayfieldCleared()
{
// Generator.update runs every frame here only in game mode 1, at difficulty 4, with test mode on.
if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode == 1 && ElneNia.sm_difficulty == 4 && GameEngine.TEST_MODE_ON)
{
Generator.update(smSOI);
}
if (smStateTime == smStateDuration)
{
smMinigameState = smMinigameStateDeferred;
smStateDuration = smCameraMoveDuration = smStateDurationDeferred;
smStateTime = smCameraMoveTime = 0;
smMinigameStateDeferred = 4;
smStateDurationDeferred = 0;
}
}
/// <summary>
/// Each frame it may update the Generator. When the timer expires, it marks the tower segment
/// accomplished and picks the next state from the minigame type.
/// </summary>
private static void handleStateTowerSegmentAccomplished()
{
if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode == 1 && ElneNia.sm_difficulty == 4)
{
Generator.update(smSOI);
}
if (smStateTime == smStateDuration)
{
if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2)
{
Generator.updatePerformance();
// Minigame type 1 ends in state 1 unless test mode is on without the manual override. Every other
// outcome scrolls up into state 2 for 1000 ms.
if (smMinigameType == 1 && (!GameEngine.TEST_MODE_ON || GameEngine.smTestModeManualOverride == true))
{
smMinigameState = 1;
}
else if (smMinigameType == 2 && (!GameEngine.TEST_MODE_ON || GameEngine.smTestModeManualOverride == true))
{
smPlayfieldScrollingState = 1;
smMinigameState = 2;
smStateDuration = 1000;
smStateTime = 0;
}
else
{
smPlayfieldScrollingState = 1;
smMinigameState = 2;
smStateDuration = 1000;
smStateTime = 0;
}
if (smMinigameType == 2 || smMinigameType == 3)
{
handlePowerUpClear(false, false, false, true);
}
smIsTowerSegmentAccomplished = true;
}
else
{
smMinigameState = 1;
smIsTowerSegmentAccomplished = true;
}
}
}
/// <summary>
/// Clears power-ups on the state's first frame. When the timer ends, it drops bit 5 from paddle 0's
/// power-up mask and moves to state 3.
/// </summary>
private static void handleStatePaddleLost()
{
if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode == 1 && ElneNia.sm_difficulty == 4)
{
Generator.update(smSOI);
}
if (smStateTimeZero)
{
handlePowerUpClear(true, false, false, false);
}
if (smStateTime == smStateDuration)
{
smPaddle[0][2] &= ~(1 << 5);
smMinigameState = 3;
}
}

/// <summary>
/// Clears power-ups on the first frame like handleStatePaddleLost. When the timer ends, it sets
/// smIsGameOver and goes to state 1, updating Generator performance outside game mode 2.
/// </summary>
private static void handleStateGameOver()
{
if (smStateTimeZero)
{
handlePowerUpClear(true, false, false, false);
}
if (smStateTime == smStateDuration)
{
if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2)
{
Generator.updatePerformance();
}
smMinigameState = 1;
smIsGameOver = true;
}
}
/// <summary>
/// On every frame of this state, it removes every live tile of the current playfield whose type is
/// not 2. When the timer expires, it returns to state 4.
/// </summary>
private static void handleStateNukeExplodes()
{
int numOfTiles = smLayersMetadata[smSOI][1];
int tileVectorStart = smLayersMetadata[smSOI][7];
for (int i = tileVectorStart; i < tileVectorStart + numOfTiles; i++)
{
if (isTileSimplexAlive(smTileVector[i]) && getTileSimplexType(smTileVector[i]) != 2)
{
handleTileRemoval(5, i, 3, true);
}
}
if (smStateTime == smStateDuration)
{
smMinigameState = 4;
}
}
/// <summary>
/// Steps the camera down one playfield at a time from smSOI to 0, or jumps straight to 0 when the
/// intro is skipped.
/// </summary>
private static void handleStateIntroMode()
{
if (smMinigameIntroSkip)
{
// Event 30 is queued only when the skip actually leaves another playfield.
bool sm_backToSOI0 = smSOI == 0;
smSOI = 0;
setPlayfield(smSOI);
smCameraTargetY = smLayersMetadata[smSOI][4];
smCameraMode = 2;
if (sm_backToSOI0 == false)
{
addEvent(30, 1300, 0);
}
// With USE_INGAME_INTRO, the block below then runs in this same call and, because smSOI is 0,
// enters state 3.
smStateTime = smStateDuration;
}
if (Statics.USE_INGAME_INTRO && smStateTime == smStateDuration)
{
if (smSOI == 0)
{
smMinigameState = 3;
smStateDuration = smCameraMoveDuration = 0;
smStateTime = smCameraMoveTime = 0;
smMinigameIntroSkip = true;
}
else
{
smSOI--;
setPlayfield(smSOI);
smCameraTargetY = smLayersMetadata[smSOI][4];
smCameraMode = 1;
// Playfields below the trigger index get longer steps the nearer they are to 0. For example,
// trigger 4 at smSOI 1 gives 3/4 of MINIGAME_GAME_OVER_DURATION plus 750.
if (smSOI < smMinigameIntroTriggerIndex)
{
smStateDuration = smCameraMoveDuration = (MINIGAME_GAME_OVER_DURATION * (smMinigameIntroTriggerIndex - smSOI) / smMinigameIntroTriggerIndex) + 750;
smStateTime = smCameraMoveTime = 0;
}
else
{
smStateDuration = smCameraMoveDuration = 750;
smStateTime = smCameraMoveTime = 0;
}
smPlayfieldScrollingState = 2;
addEvent(EVENT_SCROLL_DOWN, smStateDuration, 0);
// Queues event 30 when the scroll arrives at playfield 0.
if (smSOI == 0)
{
addEvent(30, smStateDuration, 0);
}
}
}
}
private static void handleBallPaddle(int a_ball, int a_paddle)
{
addEvent(12, a_ball, a_paddle);
}
/// <summary>
/// Resolves a power-up object's hit by power-up id; its Statics flag gates each case.
/// </summary>
private static void handlePowerUpCollision(int a_powerUp, int a_PowerUpIndex)
{
switch (a_powerUp)
{
case 4 :
// Removes the tile at the first collision point, read from its compressed id in entry 7, only when
// updateLaserStatusAfterCollision returns true.
if (Statics.USE_POWERUP_LASER && updateLaserStatusAfterCollision(a_PowerUpIndex, smPhysicsColPoints[0]))
{
handleTileRemoval(getTypeFromCollisionId(smPhysicsColPoints[0][7]), getReferenceFromCollisionId(smPhysicsColPoints[0][7]), 2, true);
}
break;

case 5 :
if (Statics.USE_POWERUP_MINE)
{
// The masked first field gives a tile reference. A reference outside smTileVector skips the
// explosion and only reports the mine destroyed.
int mTref = smMines[a_PowerUpIndex][0] & GameEngine.MINE_TREF_MASK;
if (mTref < smTileVector.Length)
{
handleExplosionAndFreeze(5, a_PowerUpIndex, getTileSimplexXPos(smTileVector[mTref]), getTileSimplexYPos(smTileVector[mTref]), 2, false, true);
addEvent(EVENT_SCREEN_SHAKE, MINIGAME_SHAKE_MINE_DURATION, 4);
}
else
{
addEvent(EVENT_STATE_CHANGE_OBJECT_DESTROYED, 5, a_PowerUpIndex);
}
}
break;

case 11 :
if (Statics.USE_POWERUP_ROCKET)
{
int rTref = smRockets[a_PowerUpIndex][0] & GameEngine.ROCKET_TREF_MASK;
if (rTref < smTileVector.Length)
{
handleRocketExplosion(a_PowerUpIndex, getTileSimplexXPos(smTileVector[rTref]), getTileSimplexYPos(smTileVector[rTref]));
addEvent(EVENT_SCREEN_SHAKE, 750, 3);
}
}
break;

case 12 :
if (Statics.USE_POWERUP_GRENADE)
{
// Converts the grenade's physics position to tile cells, taking y relative to the layer top
// (metadata entry 4) and rounding down by integer division.
int gCenterX = smGrenades[a_PowerUpIndex][3] / PHYSICS_BLOCK_WIDTH;
int gCenterY = (smGrenades[a_PowerUpIndex][4] - smLayersMetadata[smSOI][4]) / PHYSICS_BLOCK_HEIGHT;
handleExplosionAndFreeze(12, a_PowerUpIndex, gCenterX, gCenterY, 4, false, true);
addEvent(EVENT_SCREEN_SHAKE, 750, 5);
addEvent(EVENT_STATE_CHANGE_OBJECT_DESTROYED, a_powerUp, a_PowerUpIndex);
}
break;

case 7 :
if (Statics.USE_POWERUP_SMART_BOMB)
{
// Removes live tiles with the same colour as the bomb's tile. The limit check runs before each
// removal, so a limit of 10 lets 11 tiles go.
int sbType = getTileSimplexColor(smTileVector[smSmartBombs[a_PowerUpIndex][0] & GameEngine.SMART_BOMB_TREF_MASK]);
int tileVectorStart = smLayersMetadata[smSOI][7];
int numOfTiles = smLayersMetadata[smSOI][1];
int numOfDestroyed = 0;
for (int i = tileVectorStart; i < numOfTiles + tileVectorStart; i++)
{
int gTile = smTileVector[i];
if (isTileSimplexAlive(gTile) && getTileSimplexColor(gTile) == sbType)
{
if (numOfDestroyed > GameEngine.MAX_NUM_OF_DESTROYED_TILES_OF_SMART_BOMB)
{
break;
}
handleTileRemoval(5, i, 4, false);
numOfDestroyed++;
}
}
}
break;

case 8 :
if (Statics.USE_POWERUP_FREEZE_SHOT)
{
// Freeze shots read their tile reference from smSmartBombs with the smart-bomb mask, then freeze a
// radius of 2 without removing anything.
int fTref = smSmartBombs[a_PowerUpIndex][0] & GameEngine.SMART_BOMB_TREF_MASK;
if (fTref < smTileVector.Length)
{
handleExplosionAndFreeze(8, a_PowerUpIndex, getTileSimplexXPos(smTileVector[fTref]), getTileSimplexYPos(smTileVector[fTref]), 2, true, false);
}
}
break;
}
}
/// <summary>
/// Applies the power-up in box a_pub to the paddle. It resolves random boxes, drops conflicting
/// power-ups, starts or repeats the new one, sets its bit in the paddle mask, queues the pickup
/// event and clears the box.
/// </summary>
private static void handlePaddleBoxCollision(int a_paddle, int a_pub)
{
bool sm_powerUpRandom = false;
if (smBoxes[a_pub][2] == GameEngine.OBJ_RANDOM)
{
smBoxes[a_pub][2] = getRandomPowerUp(false);
sm_powerUpRandom = true;
}
int ob_powerUp = smBoxes[a_pub][2];
int ob_numOfPowerUpElements = getNumOfPowerUpElements(ob_powerUp);
// Each UNIQUE_POWERUPS row is a group of mutually exclusive ids. Picking one clears the other
// members still set on the paddle, but only those for which blockPowerUp returns true.
for (int i = 0; i < GameEngine.UNIQUE_POWERUPS.Length; i++)
{
for (int j = 0; j < GameEngine.UNIQUE_POWERUPS[i].Length; j++)
{
if (ob_powerUp == GameEngine.UNIQUE_POWERUPS[i][j])
{
for (int k = 0; k < GameEngine.UNIQUE_POWERUPS[i].Length; k++)
{
if (k != j)
{
if ((smPaddle[a_paddle][2] & (1 << GameEngine.UNIQUE_POWERUPS[i][k])) != 0 && blockPowerUp(GameEngine.UNIQUE_POWERUPS[i][k]))
{
smPaddle[a_paddle][2] &= ~(1 << GameEngine.UNIQUE_POWERUPS[i][k]);
}
}
}
}
}
}
// A bit that is already set marks a repeat pickup, which is passed to initPowerUps.
bool ob_changeMultiplier = !((smPaddle[a_paddle][2] & (1 << ob_powerUp)) == 0);
initPowerUps(ob_powerUp, ob_changeMultiplier);
switch (ob_powerUp)
{
case 0 :
if (Statics.USE_POWERUP_SLOWDOWN)
{
// Factors are in eighths, to match the shift by 3 below: 6 gives 3/4 speed and 10 gives 5/4.
smBallSpeedScaleFactor = 6;
}
break;

case 1 :
if (Statics.USE_POWERUP_SPEEDUP)
{
smBallSpeedScaleFactor = 10;
}
break;

case 10 :
if (ElneNia.sm_currentGameMode == 1)
{
smUnstoppableUsed = true;
}
break;
}
// A first slowdown or speedup scales ball 0 by factor/8, e.g. component 80 at factor 6 becomes 60.
// Repeats and all other power-ups activate each of the power-up's elements instead.
if ((Statics.USE_POWERUP_SLOWDOWN || Statics.USE_POWERUP_SPEEDUP) && (ob_powerUp == 0 || ob_powerUp == 1) == true && ob_changeMultiplier == false)
{
for (int l = 0; l < 1; l++)
{
smBalls[l][6] = (smBallSpeedScaleFactor * smBalls[l][6]) >> 3;
smBalls[l][7] = (smBallSpeedScaleFactor * smBalls[l][7]) >> 3;
}
}
else
{
for (int m = 0; m < ob_numOfPowerUpElements; m++)
{
activatePowerUps(ob_powerUp, m);
}
}
smPaddle[a_paddle][2] |= 1 << ob_powerUp;
smBlockedPowerups &= ~(1 << ob_powerUp);
// Packs the box's power-up id from bit 8 up onto event 10; e.g. id 3 gives 10 | 768 = 778.
addEvent((10 | (smBoxes[a_pub][2] << 8)), smBoxes[a_pub][4], smBoxes[a_pub][5]);
sm_powerUpsAcquired++;
smBoxes[a_pub][1] = 0;
if (ElneNia.USE_TUTORIAL == true)
{
int toutorialStringIndex = 0;
// Boxes that were random show the random power-up's text, not the text of what they became. The
// index stays 0 when the matching flag is off.
if (sm_powerUpRandom == true)
{
ob_powerUp = GameEngine.OBJ_RANDOM;
}
switch (ob_powerUp)
{
case 4 :
if (Statics.USE_POWERUP_LASER)
{
toutorialStringIndex = 3;
}
break;

case 5 :
if (Statics.USE_POWERUP_MINE)
{
toutorialStringIndex = 7;
}
break;

case 0 :
if (Statics.USE_POWERUP_SLOWDOWN)
{
toutorialStringIndex = 8;
}
break;

case 1 :
if (Statics.USE_POWERUP_SPEEDUP)
{
toutorialStringIndex = 9;
}
break;

case 10 :
if (Statics.USE_POWERUP_UNSTOPPABLE)
{
toutorialStringIndex = 5;
}
break;

case 7 :
if (Statics.USE_POWERUP_SMART_BOMB)
{
toutorialStringIndex = 6;
}
break;

case 6 :
if (Statics.USE_POWERUP_NUKE)
{
toutorialStringIndex = 4;
}
break;

case 3 :
if (Statics.USE_POWERUP_MAGNET)
{
toutorialStringIndex = 14;
}
break;

case 8 :
if (Statics.USE_POWERUP_FREEZE_SHOT)
{
toutorialStringIndex = 10;
}
break;

case 9 :
if (Statics.USE_POWERUP_BALL_CONTROL)
{
toutorialStringIndex = 17;
}
break;

case 11 :
if (Statics.USE_POWERUP_ROCKET)
{
toutorialStringIndex = 11;
}
break;

case 12 :
if (Statics.USE_POWERUP_GRENADE)
{
toutorialStringIndex = 18;
}
break;

case 13 :
if (Statics.USE_POWERUP_GUNS)
{
toutorialStringIndex = 19;
}
break;

case 14 :
if (Statics.USE_POWERUP_MIX)
{
toutorialStringIndex = 20;
}
break;

case 15 :
if (Statics.USE_POWERUP_2X)
{
toutorialStringIndex = 21;
}
break;

case 16 :
if (Statics.USE_POWERUP_4X)
{
toutorialStringIndex = 22;
}
break;

case 17 :
if (Statics.USE_POWERUP_BIG_PADDLE)
{
toutorialStringIndex = 23;
}
break;

case 18 :
if (Statics.USE_POWERUP_SMALL_PADDLE)
{
toutorialStringIndex = 24;
}
break;

case 19 :
if (Statics.USE_POWERUP_EXTRA_LIFE)
{
toutorialStringIndex = 26;
}
break;

case 20 :
if (Statics.USE_POWERUP_MIRROR)
{
toutorialStringIndex = 27;
}
break;

case 21 :
if (Statics.USE_POWERUP_RANDOM)
{
toutorialStringIndex = 28;
}
break;
}
ElneNia.setTutorialTextBox(toutorialStringIndex);
}
}
/// <summary>
/// Handles what ball a_index touched, as named by the collision id in field 23. Types 3 and 4 act
/// as exits upward and downward, types above 4 are tiles, and every other type only queues event
/// 16.
/// </summary>
private static void handleBallTile(int a_index)
{
bool handlePaddleLost = false;
int ob_posCompressed = smBalls[a_index][23];
int ob_type = getTypeFromCollisionId(ob_posCompressed);
int ob_tileReference = getReferenceFromCollisionId(ob_posCompressed);
if (Statics.INCLUDE_ULTIMATE_MODE && smPlayfieldState == 2)
{
if (ob_type == 3 || ob_type == 4)
{
// Type 3 scrolls up and type 4 scrolls down, except type 4 on playfield 0, which loses the paddle,
// and type 3 on the last playfield, which finishes the tower for minigame types 2 and 3.
if (((smSOI != 0 || ob_type != 4) && (smSOI < smNumOfPlayfields - 1 || ob_type != 3)) == true)
{
smBalls[a_index][16] = -1;
smPlayfieldScrollingState = (ob_type == 3) ? 1 : 2;
smMinigameState = 5;
smStateDuration = 1000;
smStateTime = 0;
}
else if (smSOI == 0 && ob_type == 4)
{
handlePaddleLost = true;
}
else if ((smMinigameType == 3 || smMinigameType == 2) && smSOI == smNumOfPlayfields - 1)
{
// State 11 runs for 2500 ms and defers state 8; minigame type 2 also gains the tower time
// extension.
smMinigameState = 11;
smStateDuration = 2500;
smStateTime = 0;
smMinigameStateDeferred = 8;
smStateDurationDeferred = 0;
if (smMinigameType == 2)
{
smTimeDelta += smTimeExtensionForAccomplishingTower;
addEvent(EVENT_DO_COLOR_FADE_TIME_INDICATOR, smStateDuration / 2, 0);
addEvent(EVENT_TIME_EXTENDED_FOREGROUND, smStateDuration, smTimeDelta);
}
}
}
}
else if (smPlayfieldState == 1 && ob_type == 4)
{
handlePaddleLost = true;
}
if (handlePaddleLost == true)
{
sm_paddlesLost++;
smCurrentMultiplier = 1;
smCurrentMultiplierColor = -1;
// Playfield type 3 costs neither a life nor time; it starts a 250 ms state 5 with scrolling state
// 3 instead.
if (smPlayfieldType != 3)
{
if (smMinigameType == 0 || smMinigameType == 1 || smMinigameType == 3)
{
// Decrements before comparing, so losing the last life enters state 9; otherwise state 7 runs for
// 1000 ms.
if ((smLives -= 1) == 0)
{
smMinigameState = 9;
smStateDuration = smCameraMoveDuration = MINIGAME_GAME_OVER_DURATION;
smStateTime = smCameraMoveTime = 0;
}
else
{
smMinigameState = 7;
smStateDuration = 1000;
smStateTime = 0;
}
}
else if (smMinigameType == 2)
{
smTimeDelta -= smTimePenaltyForLoosingPaddle;
// Math.Max(0, ...) == 0 is true once smTime + smTimeDelta is zero or below.
if (Math.Max(0, smTime + smTimeDelta) == 0)
{
smMinigameState = 9;
smStateDuration = smCameraMoveDuration = MINIGAME_GAME_OVER_DURATION;
smStateTime = smCameraMoveTime = 0;
}
else
{
smMinigameState = 7;
smStateDuration = 1000;
smStateTime = 0;
}
if (Statics.TIME_ATTACK_SCORE_FIX)
{
ElneNia.addTimeAttackTime = false;
}
addEvent(EVENT_TIME_PENALTY, smStateDuration, smTimePenaltyForLoosingPaddle);
}
// Copies lives and score back into ElneNia's fields for the current game mode.
if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode == 1)
{
ElneNia.sm_ultimateModeLives = smLives;
ElneNia.sm_ultimateModeScore = smPoints;
}
else if (ElneNia.sm_currentGameMode == 2)
{
ElneNia.sm_classicModeLives = smLives;
ElneNia.sm_classicModeScore = smPoints;
}
// With USE_PADDLE_EFFECTS only paddle entry 1 is cleared, otherwise entries 0 and 1; only ball 0
// is cleared.
for (int j = (Statics.USE_PADDLE_EFFECTS) ? 1 : 0; j < 2; j++)
{
smPaddle[j][1] = 0;
}
for (int k = 0; k < 1; k++)
{
smBalls[k][1] = 0;
}
addEvent(EVENT_DESTRUCTION_PADDLE, 0, 0);
if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2 && smPlayfieldType == 0)
{
Generator.updateStatistics();
}
}
else if (Statics.INCLUDE_ULTIMATE_MODE)
{
smPlayfieldScrollingState = 3;
smMinigameState = 5;
smStateDuration = 250;
smStateTime = 0;
}
if (Statics.USE_VIBRA && Statics.STOP_VIBRATION_AFTER_KILLED)
{
Toolkit.vibrate(0);
}
}
else
{
if (ob_type > 4)
{
int s_powerUpStatus = smPaddle[0][2];
// Reads smSmartBombs at the ball index: status from the bits starting at 24 under
// SMART_BOMB_STAT_MASK, visibility from bit 31.
int s_powerUpValue = smSmartBombs[a_index][0];
int s_powerUpStatusValue = (s_powerUpValue >> 24) & GameEngine.SMART_BOMB_STAT_MASK;
bool s_powerUpVisble = !(((s_powerUpValue >> 31) & GameEngine.SMART_BOMB_ACTV_MASK) == 0);
int ob_targetType = getTileSimplexType(smTileVector[ob_tileReference]);
int ob_targetState = getTileSimplexState(smTileVector[ob_tileReference]);
// The tile is skipped only when paddle bit 8 is set, the slot is visible with status 1, and the
// tile is neither type 1 or 6 nor in state 3 or 4. A tile in state 3 or 4 instead removes all
// state-4 tiles.
if ((s_powerUpStatus & (1 << 8)) == 0 || s_powerUpVisble == false || s_powerUpStatusValue != 1 || ob_targetType == 1 || ob_targetType == 6 || ob_targetState == 3 || ob_targetState == 4)
{
if (ob_targetState == 3 || ob_targetState == 4)
{
handleFreezedTileRemoval();
}
else
{
handleTileRemoval(ob_type, ob_tileReference, 0, false);
addEvent(14, a_index, ob_tileReference);
}
}
}
else
{
addEvent(16, a_index, ob_type);
}
}
}
/// <summary>
/// Scans a square of side 2 * a_radius + 1 around the centre cell in collision map 0. Freezing puts
/// tiles in state 3. Otherwise the centre cell, or any cell on playfield types 1 and 2, is removed
/// at once, and other cells enter state 1 with a delay timer.
/// </summary>
private static void handleExplosionAndFreeze(int a_powerUp, int a_powerUpIndex, int a_centerX, int a_centerY, int a_radius, bool a_freeze, bool a_instant)
{
for (int xOffset = -a_radius; xOffset <= a_radius; xOffset++)
{
for (int yOffset = -a_radius; yOffset <= a_radius; yOffset++)
{
int gCollisionMapValue = getTileFromCollisionMap(0, yOffset + a_centerX, xOffset + a_centerY);
int gTileType = getTypeFromCollisionId(gCollisionMapValue);
if (gTileType > 4)
{
bool gIsStone = true;
// The timer is the Manhattan distance capped at 20, or 0 when a_instant; e.g. offsets (2, -3) give
// 5.
int gDistance = Math.Abs(yOffset) + Math.Abs(xOffset);
int gTimer = (a_instant) ? 0 : Math.Min(20, gDistance);
int gReference = getReferenceFromCollisionId(gCollisionMapValue);
int gTile = smTileVector[gReference];
// Type 2 tiles never freeze, and where a removal would hit one, the power-up object is reported
// destroyed instead.
gIsStone = !(getTileSimplexType(gTile) == 2);
if (a_freeze && gIsStone != false)
{
addEvent(EVENT_STATE_CHANGE_TILE, 3, gReference);
gTile = setTileSimplexState(gTile, 3);
gTile = setTileSimplexTime(gTile, gTimer);
smTileVector[gReference] = gTile;
}
else if (gDistance == 0 || smPlayfieldType == 1 || smPlayfieldType == 2)
{
if (gIsStone)
{
handleTileRemoval(gTileType, gReference, 1, false);
}
else
{
addEvent(EVENT_STATE_CHANGE_OBJECT_DESTROYED, a_powerUp, a_powerUpIndex);
}
}
else
{
addEvent(EVENT_STATE_CHANGE_TILE, 1, gReference);
gTile = setTileSimplexState(gTile, 1);
gTile = setTileSimplexTime(gTile, gTimer);
smTileVector[gReference] = gTile;
}
}
}
}
}
/// <summary>
/// Scans upward from the rocket's row to row 0 over columns a_centerX and a_centerX + 1. Rows less
/// than 3 above have distance 0, so they lose their tiles at once and report the rocket destroyed.
/// Higher rows enter state 1 with a timer of a third of the row gap, e.g. 7 rows up gives 2.
/// </summary>
private static void handleRocketExplosion(int a_powerUpIndex, int a_centerX, int a_centerY)
{
int towerBegin = 0;
int towerEnd = 2;
for (int y = a_centerY; y > -1; y--)
{
for (int x = towerBegin; x < towerEnd; x++)
{
int rCollisionMapValue = getTileFromCollisionMap(0, x + a_centerX, y);
int rTileType = getTypeFromCollisionId(rCollisionMapValue);
if (rTileType > 4)
{
int rDistance = (a_centerY - y) / 3;
int rTimer = Math.Min(20, rDistance);
int rReference = getReferenceFromCollisionId(rCollisionMapValue);
int rTile = smTileVector[rReference];
if (getTileSimplexType(rTile) == 2)
{
// Moving towerBegin to towerEnd empties the column range, so a type 2 tile stops all remaining
// scanning.
towerBegin = towerEnd;
}
else if (rDistance == 0)
{
addEvent(EVENT_STATE_CHANGE_OBJECT_DESTROYED, 11, a_powerUpIndex);
handleTileRemoval(rTileType, rReference, 5, true);
}
else
{
addEvent(EVENT_STATE_CHANGE_TILE, 1, rReference);
rTile = setTileSimplexState(rTile, 1);
rTile = setTileSimplexTime(rTile, rTimer);
smTileVector[rReference] = rTile;
}
}
}
}
}
/// <summary>
/// Removes every live state-4 tile on the current playfield; handleBallTile calls this when a ball
/// hits a tile in state 3 or 4.
/// </summary>
private static void handleFreezedTileRemoval()
{
int tileVectorStart = smLayersMetadata[smSOI][7];
int numOfTiles = smLayersMetadata[smSOI][1];
for (int i = tileVectorStart; i < numOfTiles + tileVectorStart; i++)
{
int fTile = smTileVector[i];
if (isTileSimplexAlive(fTile) && getTileSimplexState(fTile) == 4)
{
handleTileRemoval(5, i, 5, true);
}
}
}
}
