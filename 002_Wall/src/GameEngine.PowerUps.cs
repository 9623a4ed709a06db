/*
 * Runs the power-up objects of a paddle-and-ball game: lasers, mines, rockets, grenades, nukes,
 * smart bombs and freeze shots, plus timed effects such as paddle size, magnet, mirror and score
 * multipliers. The object kinds each use a static int-array table. Element 0 of each entry packs
 * bit fields: an active flag at bit 31, a status at bit 24 or 16, counters, and a tile reference
 * in the low bits. Other elements hold coordinates. activatePowerUps launches an object,
 * checkPowerUpCollisions traces it through the collision map and marks hits, updatePowerUps and
 * its per-kind helpers advance statuses and timers, and clearPowerUps resets them, with a second
 * pass when a_afterDeath is set. Most cases are also gated by a matching Statics.USE_POWERUP flag.
 */
using System;
using System.Runtime.CompilerServices;

public partial class GameEngine
{
    /// <summary>
    /// Resets the given power-up kind at slot a_powerUpIndex. Returns
    /// EVENT_STATE_CHANGE_OBJECT_DESTROYED when an active mine or a rocket in status 1 was ended,
    /// and 0 otherwise. The first switch runs on every call. The second runs only when a_afterDeath
    /// is true and can act on the same kind again, so a laser may have its timer zeroed by both.
    /// </summary>
    public static int clearPowerUps(int a_powerUp, int a_powerUpIndex, bool a_afterDeath, bool a_bossLevel, bool a_snake, bool a_segmentChanged)
    {
        int l_stateChangeEvent = 0;
        switch (a_powerUp)
        {
            case GameEngine.OBJ_LASER:
                if (Statics.USE_POWERUP_LASER)
                {
                    // Only an active laser zeroes the shared laser timer here. updateLaser then
                    // finds the timer at or below zero and switches off each laser slot it is
                    // called for.
                    if ((smLasers[a_powerUpIndex][0] >> 31 & GameEngine.LASER_ACTV_MASK) != 0)
                    {
                        smLaserPowerUpTime = 0;
                    }
                }
                break;
            case GameEngine.OBJ_MINE:
                if (Statics.USE_POWERUP_MINE)
                {
                    // An active mine is put into status 1, the same status checkPowerUpCollisions
                    // sets on a hit. The next updateMine then deactivates it, moves it to status 2
                    // and counts it as killed.
                    if ((smMines[a_powerUpIndex][0] >> 31 & GameEngine.MINE_ACTV_MASK) == 1)
                    {
                        int l_mineState1 = smMines[a_powerUpIndex][0];

                        l_mineState1 = l_mineState1 & GameEngine.MINE_STAT_NEG_MASK | (0x00000001 & GameEngine.MINE_STAT_MASK) << 16;
                        // Filling the tile-reference field with all ones matches what
                        // checkPowerUpCollisions stores when a mine hits a tile of type 3 or 4.
                        l_mineState1 = l_mineState1 & GameEngine.MINE_TREF_NEG_MASK | (unchecked((int)0xFFFFFFFF) & GameEngine.MINE_TREF_MASK);

                        smMines[a_powerUpIndex][0] = l_mineState1;

                        l_stateChangeEvent = GameEngine.EVENT_STATE_CHANGE_OBJECT_DESTROYED;
                    }
                }
                break;

            case GameEngine.OBJ_ROCKET:
                if (Statics.USE_POWERUP_ROCKET)
                {
                    // A rocket is ended here only when the segment changed and it is in status 1,
                    // the status activatePowerUps gives a fired rocket. Status 2 is also what
                    // checkPowerUpCollisions gives a rocket that stopped on a tile.
                    if (a_segmentChanged && (smRockets[a_powerUpIndex][0] >> 16 & GameEngine.ROCKET_STAT_MASK) == 1)
                    {
                        smRockets[a_powerUpIndex][0] = smRockets[a_powerUpIndex][0] & GameEngine.ROCKET_STAT_NEG_MASK |
                            (0x00000002 & GameEngine.ROCKET_STAT_MASK) << 16;

                        l_stateChangeEvent = GameEngine.EVENT_STATE_CHANGE_OBJECT_DESTROYED;
                    }
                }
                break;
            case GameEngine.OBJ_MAGNET:
                if (Statics.USE_POWERUP_MAGNET)
                {
                    smMagnetOn = false;
                }
                break;
            case GameEngine.OBJ_SLOW_DOWN:
            case GameEngine.OBJ_SPEED_UP:
                if (Statics.USE_POWERUP_SLOWDOWN || Statics.USE_POWERUP_SPEEDUP)
                {
                    // A scale of 8 leaves velocities unchanged under the multiply-then-shift-by-3
                    // arithmetic: a component of -5 becomes -40 >> 3, which is -5 again.
                    smBallSpeedScaleFactor = 8;
                    // The loop bound of 1 means only ball 0 has its velocity components, elements
                    // 6 and 7, rescaled.
                    for (int l_i = 0; l_i < 1; ++l_i)
                    {
                        smBalls[l_i][6] = (smBallSpeedScaleFactor * smBalls[l_i][6]) >> 3;
                        smBalls[l_i][7] = (smBallSpeedScaleFactor * smBalls[l_i][7]) >> 3;
                    }
                }
                break;
            case GameEngine.OBJ_BIG_PADDLE:
                if (Statics.USE_POWERUP_BIG_PADDLE)
                {
                    // Zeroing the size timer, which big and small paddles share, makes the next
                    // updatePowerUps call for that paddle kind restore the normal width.
                    smPaddleSizeChangeTime = 0;
                }
                break;
            case GameEngine.OBJ_SMALL_PADDLE:
                if (Statics.USE_POWERUP_SMALL_PADDLE)
                {
                    smPaddleSizeChangeTime = 0;
                }
                break;
            case GameEngine.OBJ_UNSTOPPABLE:
                if (Statics.USE_POWERUP_UNSTOPPABLE)
                {
                    // Here unstoppable time is cut only on a boss level with a_snake set. The
                    // after-death pass below zeroes it without those conditions.
                    if (a_bossLevel)
                    {
                        if (a_snake)
                        {
                            smUnstoppableTime = 0;
                        }
                    }
                }
                break;
            case GameEngine.OBJ_SMART_BOMB:
                if (Statics.USE_POWERUP_SMART_BOMB)
                {
                    if (a_bossLevel)
                    {
                        // On a boss level the smart-bomb slot is forced active and set to status
                        // 3. That is the status checkPowerUpCollisions gives a bomb whose hit
                        // counter has run out.
                        int l_smartBombState1 = smSmartBombs[a_powerUpIndex][0];

                        l_smartBombState1 = l_smartBombState1 | ((0x00000001 & GameEngine.SMART_BOMB_ACTV_MASK) << 31);
                        l_smartBombState1 = l_smartBombState1 & GameEngine.SMART_BOMB_STAT_NEG_MASK | (0x00000003 & GameEngine.SMART_BOMB_STAT_MASK) << 24;

                        smSmartBombs[a_powerUpIndex][0] = l_smartBombState1;
                    }
                }
                break;
            case GameEngine.OBJ_FREEZE_SHOT:
                if (Statics.USE_POWERUP_FREEZE_SHOT)
                {
                    if (a_bossLevel)
                    {
                        // Unlike the smart-bomb case above, the active bit is left as it was; only
                        // the status field becomes 3.
                        smSmartBombs[a_powerUpIndex][0] = smSmartBombs[a_powerUpIndex][0] & GameEngine.SMART_BOMB_STAT_NEG_MASK | (0x00000003 & GameEngine.SMART_BOMB_STAT_MASK) << 24;
                    }
                }
                break;
            case GameEngine.OBJ_MIX:
                if (Statics.USE_POWERUP_MIX)
                {
                    smMixTime = 0;
                }
                break;
            default:
                break;
        }

        // The after-death pass ends timed effects. It also settles objects still waiting to be
        // launched, so the mine counters and the rocket and grenade statuses end in their final
        // values.
        if (a_afterDeath)
        {
            switch (a_powerUp)
            {
                case GameEngine.OBJ_LASER:
                    if (Statics.USE_POWERUP_LASER)
                    {
                        // After a death the laser timer is zeroed whether or not this laser slot
                        // is active.
                        smLaserPowerUpTime = 0;
                    }
                    break;
                case GameEngine.OBJ_MINE:
                    if (Statics.USE_POWERUP_MINE)
                    {
                        // A mine that is inactive with status 0 has not been launched, because
                        // launching sets the active bit and a spent mine has status 2. Such a mine
                        // is taken from the stock and counted as killed, so updateMine can see
                        // smNumOfKilledMines reach POWER_UP_NUM_OF_MINES and clear the paddle's
                        // mine bit.
                        int l_mineState1 = smMines[a_powerUpIndex][0];

                        int l_mineActive = (l_mineState1 >> 31) & GameEngine.MINE_ACTV_MASK;
                        int l_mineStatus = (l_mineState1 >> 16) & GameEngine.MINE_STAT_MASK;

                        if (l_mineActive == 0 && l_mineStatus == 0)
                        {
                            --smNumOfMines;
                            ++smNumOfKilledMines;
                        }
                    }
                    break;

                case GameEngine.OBJ_ROCKET:
                    if (Statics.USE_POWERUP_ROCKET)
                    {
                        // Only a rocket still in status 0 is moved straight to status 2. A rocket
                        // in status 1 is left to finish its flight.
                        if ((smRockets[a_powerUpIndex][0] >> 16 & GameEngine.ROCKET_STAT_MASK) == 0)
                        {
                            smRockets[a_powerUpIndex][0] = smRockets[a_powerUpIndex][0] & GameEngine.ROCKET_STAT_NEG_MASK |
                                (0x00000002 & GameEngine.ROCKET_STAT_MASK) << 16;
                        }
                    }
                    break;
                case GameEngine.OBJ_GRENADE:
                    if (Statics.USE_POWERUP_GRENADE)
                    {
                        // A grenade still in status 0 is deactivated and given status 3, the
                        // status checkPowerUpCollisions assigns after a grenade in status 2
                        // collides.
                        if ((smGrenades[a_powerUpIndex][0] >> 16 & GameEngine.GRENADE_STAT_MASK) == 0)
                        {
                            smGrenades[a_powerUpIndex][0] &= GameEngine.GRENADE_ACTV_NEG_MASK;
                            smGrenades[a_powerUpIndex][0] = smGrenades[a_powerUpIndex][0] & GameEngine.GRENADE_STAT_NEG_MASK |
                            ((0x00000003 & GameEngine.GRENADE_STAT_MASK) << 16);
                        }
                    }
                    break;
                case GameEngine.OBJ_MIRROR:
                    if (Statics.USE_POWERUP_MIRROR)
                    {
                        smReverseTime = 0;
                    }
                    break;
                case GameEngine.OBJ_UNSTOPPABLE:
                    if (Statics.USE_POWERUP_UNSTOPPABLE)
                    {
                        smUnstoppableTime = 0;
                    }
                    break;
                case GameEngine.OBJ_BALL_CONTROL:
                    if (Statics.USE_POWERUP_BALL_CONTROL)
                    {
                        smBallControlTime = 0;
                    }
                    break;
                case GameEngine.OBJ_SMART_BOMB:
                    if (Statics.USE_POWERUP_SMART_BOMB || Statics.USE_POWERUP_FREEZE_SHOT)
                    {
                        // Either the smart-bomb or the freeze-shot flag enables this case. The
                        // slot is forced active with status 3, just as in the boss-level branch of
                        // the first switch.
                        int l_smartBombState1 = smSmartBombs[a_powerUpIndex][0];

                        l_smartBombState1 |= (0x00000001 & GameEngine.SMART_BOMB_ACTV_MASK) << 31;
                        l_smartBombState1 = l_smartBombState1 & GameEngine.SMART_BOMB_STAT_NEG_MASK | (0x00000003 & GameEngine.SMART_BOMB_STAT_MASK) << 24;

                        smSmartBombs[a_powerUpIndex][0] = l_smartBombState1;
                    }
                    break;
                case GameEngine.OBJ_FREEZE_SHOT:
                    if (Statics.USE_POWERUP_SMART_BOMB || Statics.USE_POWERUP_FREEZE_SHOT)
                    {
                        smSmartBombs[a_powerUpIndex][0] = smSmartBombs[a_powerUpIndex][0] & GameEngine.SMART_BOMB_STAT_NEG_MASK |
                            (0x00000003 & GameEngine.SMART_BOMB_STAT_MASK) << 24;
                    }
                    break;
                case GameEngine.OBJ_NUKE:
                    if (Statics.USE_POWERUP_NUKE)
                    {
                        // ANDing with the negated mask clears the nuke status field, and the
                        // masked 0 ORed in adds nothing. The nuke count is then reset to 0.
                        smNukes[a_powerUpIndex][0] = smNukes[a_powerUpIndex][0] & GameEngine.NUKE_STAT_NEG_MASK |
                            (0x00000000 & GameEngine.NUKE_STAT_MASK);
                        smNumOfNukes = 0;
                    }
                    break;
                case GameEngine.OBJ_2X:
                    if (Statics.USE_POWERUP_2X)
                    {
                        smNxTime = 0;
                    }
                    break;
                case GameEngine.OBJ_4X:
                    {
                        if (Statics.USE_POWERUP_4X)
                        {
                            smNxTime = 0;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        return l_stateChangeEvent;
    }

    /// <summary>
    /// Launches or applies the given power-up kind and returns whether the caller should go on
    /// treating it as an update. The result turns false only when a mine, rocket or nuke is
    /// actually launched. The laser, mine, rocket, grenade and nuke cases act only while
    /// smPowerUpsActivated is set.
    /// </summary>
    public static bool activatePowerUps(int a_powerUp, int a_powerUpIndex)
    {
        bool l_updatePowerUp = true;
        switch (a_powerUp)
        {
            case GameEngine.OBJ_LASER:
                if (Statics.USE_POWERUP_LASER)
                {
                    if (smPowerUpsActivated)
                    {
                        // Only the active bit is set here. checkPowerUpCollisions places each
                        // active laser on its paddle every time it runs.
                        smLasers[a_powerUpIndex][0] = smLasers[a_powerUpIndex][0] | ((1 & GameEngine.LASER_ACTV_MASK) << 31);
                    }
                }
                break;
            case GameEngine.OBJ_MINE:
                if (Statics.USE_POWERUP_MINE)
                {
                    if (smPowerUpsActivated)
                    {
                        // A mine is launched only if the stock is positive and this slot is idle.
                        // The whole state word is overwritten, so the status and tile-reference
                        // fields are both zeroed, replacing anything left from the slot's previous
                        // flight.
                        if (smNumOfMines > 0 && ((smMines[a_powerUpIndex][0] >> 31 & GameEngine.MINE_ACTV_MASK) == 0))
                        {
                            smMines[a_powerUpIndex][0] = (1 & GameEngine.MINE_ACTV_MASK) << 31;
                            smMines[a_powerUpIndex][0] |= (0x00000000 & GameEngine.MINE_STAT_MASK) << 16;

                            // Element 1 is the mine's previous x and element 2 its current x. Both
                            // start at the paddle centre, x plus half the width: with x 100 and
                            // width 40 that is 120, so the first horizontal scan covers one point.
                            // Element 3 is y, one block above the paddle, and element 4 is the
                            // horizontal velocity, starting at 0.
                            smMines[a_powerUpIndex][1] = smPaddle[0][4] + (smPaddle[0][14] / 2);
                            smMines[a_powerUpIndex][3] = smPaddle[0][5] - GameEngine.PHYSICS_BLOCK_HEIGHT;
                            smMines[a_powerUpIndex][2] = smMines[a_powerUpIndex][1];
                            smMines[a_powerUpIndex][4] = 0;

                            // smNumOfMines counts mines still in stock. The after-death pass in
                            // clearPowerUps also decrements it, for unlaunched slots.
                            --smNumOfMines;

                            l_updatePowerUp = false;
                        }
                    }
                }
                break;
            case GameEngine.OBJ_ROCKET:
                if (Statics.USE_POWERUP_ROCKET)
                {
                    if (smPowerUpsActivated)
                    {
                        // Firing needs status 0. The active bit and status 1 are ORed in, which
                        // yields status exactly 1 because the status field is known to be 0.
                        if ((smRockets[a_powerUpIndex][0] >> 16 & GameEngine.ROCKET_STAT_MASK) == 0)
                        {
                            smRockets[a_powerUpIndex][0] |= (1 & GameEngine.ROCKET_ACTV_MASK) << 31;
                            smRockets[a_powerUpIndex][0] |= (1 & GameEngine.ROCKET_STAT_MASK) << 16;

                            // The rocket starts at the paddle centre, one block above the paddle.
                            // Element 3 begins equal to the start y, and in status 1
                            // checkPowerUpCollisions scans from element 2 toward element 3.
                            // Element 4 receives ROCKET_SPEED_UP.
                            smRockets[a_powerUpIndex][1] = smPaddle[0][4] + (smPaddle[0][14] / 2);
                            smRockets[a_powerUpIndex][2] = smPaddle[0][5] - GameEngine.PHYSICS_BLOCK_HEIGHT;


                            smRockets[a_powerUpIndex][3] = smRockets[a_powerUpIndex][2];
                            smRockets[a_powerUpIndex][4] = GameEngine.ROCKET_SPEED_UP;

                            l_updatePowerUp = false;
                        }
                    }
                }
                break;
            case GameEngine.OBJ_GRENADE:
                if (Statics.USE_POWERUP_GRENADE)
                {
                    if (smPowerUpsActivated)
                    {
                        // The grenade moves from status 0 to status 1. Its elements 3 and 4 come
                        // from elements 4 and 5 of the ball with the same index, so a_powerUpIndex
                        // must also be a valid ball index.
                        if ((smGrenades[a_powerUpIndex][0] >> 16 & GameEngine.GRENADE_STAT_MASK) == 0)
                        {
                            smGrenades[a_powerUpIndex][0] = smGrenades[a_powerUpIndex][0] & GameEngine.GRENADE_STAT_NEG_MASK |
                                (0x00000001 & GameEngine.GRENADE_STAT_MASK) << 16;

                            smGrenades[a_powerUpIndex][3] = smBalls[a_powerUpIndex][4];
                            smGrenades[a_powerUpIndex][4] = smBalls[a_powerUpIndex][5];
                        }
                    }
                }
                break;
            case GameEngine.OBJ_NUKE:
                // This case is guarded only by smPowerUpsActivated. It always works on the last
                // nuke slot, smNumOfNukes - 1, not on a_powerUpIndex. smNumOfNukes must be at
                // least 1; otherwise the index is -1 and the access throws
                // IndexOutOfRangeException.
                if (smPowerUpsActivated)
                {
                    int l_nukeState = smNukes[smNumOfNukes - 1][0];
                    l_nukeState = l_nukeState & GameEngine.NUKE_STAT_NEG_MASK |
                        (0x00000001 & GameEngine.NUKE_STAT_MASK) << 16;

                    // The time value is masked into place without a shift, beside status 1 at bit
                    // 16.
                    l_nukeState = l_nukeState & GameEngine.NUKE_TIME_NEG_MASK |
                        GameEngine.POWER_UP_NUKE_WARNING_TIME_IN_mS & GameEngine.NUKE_TIME_MASK;
                    smNukes[smNumOfNukes - 1][0] = l_nukeState;
                    l_updatePowerUp = false;
                }
                break;
            case GameEngine.OBJ_SMART_BOMB:
                if (Statics.USE_POWERUP_SMART_BOMB)
                {
                    // One bomb is armed and counted as inactive, so the activation branch in
                    // notifyPowerUps, which needs an inactive count above 0, can pick it up.
                    smNumOfSmartBombs = smNumOfInactiveSmartBombs = 1;
                }
                break;
            case GameEngine.OBJ_FREEZE_SHOT:
                if (Statics.USE_POWERUP_FREEZE_SHOT)
                {
                    smNumOfSmartBombs = 1;
                    smNumOfInactiveSmartBombs = 0;
                }
                break;
            case GameEngine.OBJ_BIG_PADDLE:
                if (Statics.USE_POWERUP_BIG_PADDLE)
                {
                    // Coming from a small paddle, the width is first set back to normal while
                    // keeping the centre. With small 24 and normal 40, x changes by (24 - 40) / 2,
                    // which moves it 8 to the left.
                    if (smPaddle[0][14] == GameEngine.POWER_UP_SMALL_PADDLE_WIDTH)
                    {
                        smPaddle[0][4] += (GameEngine.POWER_UP_SMALL_PADDLE_WIDTH - GameEngine.PADDLE_WIDTH) / 2;
                        smPaddle[0][14] = GameEngine.PADDLE_WIDTH;
                        smPaddle[1][4] += (GameEngine.POWER_UP_SMALL_PADDLE_WIDTH - GameEngine.PADDLE_WIDTH) / 2;
                        smPaddle[1][14] = GameEngine.PADDLE_WIDTH;
                    }

                    // Taking half the difference keeps the centre fixed: going from normal 40 to
                    // big 56 the delta is 8, so x moves 8 left as the width grows by 16. Paddle 1
                    // gets the same delta, computed from paddle 0's width, so both stay centred
                    // only if their widths were equal.
                    int l_changeDeltaX = (GameEngine.POWER_UP_BIG_PADDLE_WIDTH - smPaddle[0][14]) / 2;

                    smPaddle[0][4] -= l_changeDeltaX;
                    smPaddle[0][14] = GameEngine.POWER_UP_BIG_PADDLE_WIDTH;
                    smPaddle[1][4] -= l_changeDeltaX;
                    smPaddle[1][14] = GameEngine.POWER_UP_BIG_PADDLE_WIDTH;
                    smBalls[0][2] = 1;
                }
                break;
            case GameEngine.OBJ_SMALL_PADDLE:
                if (Statics.USE_POWERUP_SMALL_PADDLE)
                {
                    // The small-paddle case mirrors the big one. A big paddle is first restored to
                    // normal width around its centre, then shrunk, and x moves right by half the
                    // width lost.
                    if (smPaddle[0][14] == GameEngine.POWER_UP_BIG_PADDLE_WIDTH)
                    {
                        smPaddle[0][4] += (GameEngine.POWER_UP_BIG_PADDLE_WIDTH - GameEngine.PADDLE_WIDTH) / 2;
                        smPaddle[0][14] = GameEngine.PADDLE_WIDTH;
                        smPaddle[1][4] += (GameEngine.POWER_UP_BIG_PADDLE_WIDTH - GameEngine.PADDLE_WIDTH) / 2;
                        smPaddle[1][14] = GameEngine.PADDLE_WIDTH;
                    }

                    int l_changeDeltaX = (GameEngine.POWER_UP_SMALL_PADDLE_WIDTH - smPaddle[0][14]) / 2;

                    smPaddle[0][4] -= l_changeDeltaX;
                    smPaddle[0][14] = GameEngine.POWER_UP_SMALL_PADDLE_WIDTH;
                    smPaddle[1][4] -= l_changeDeltaX;
                    smPaddle[1][14] = GameEngine.POWER_UP_SMALL_PADDLE_WIDTH;
                    smBalls[0][2] = 1;
                }
                break;
            default:
                break;
        }
        return l_updatePowerUp;
    }

    /// <summary>
    /// Returns false in all cases. Its only action is to clear the nuke status field of the given
    /// slot when nukes are enabled.
    /// </summary>
    public static bool inactivatePowerUps(int a_powerUp, int a_powerUpIndex)
    {
        bool l_updatePowerUp = false;
        switch (a_powerUp)
        {
            case GameEngine.OBJ_NUKE:
                if (Statics.USE_POWERUP_NUKE)
                {
                    smNukes[a_powerUpIndex][0] = smNukes[a_powerUpIndex][0] & GameEngine.NUKE_STAT_NEG_MASK |
                        (0x00000000 & GameEngine.NUKE_STAT_MASK);
                }
                break;
            default:
                break;
        }
        return l_updatePowerUp;
    }

    /// <summary>
    /// Handles a laser hitting a tile described by a_col: element 7 is a collision id turned into a
    /// tile reference, and element 2 is the hit coordinate. The result is true only when the laser
    /// was already burning this same tile and its burn counter has reached 0. The cycle: a new tile
    /// sets the change bit and status 1, updateLaser loads the counter and counts it down, and a
    /// later collision on the same tile finds it at 0.
    /// </summary>
    private static bool updateLaserStatusAfterCollision(int a_index, int[] a_col)
    {
        bool l_stateUpdate = false;
        int l_tileReference = GameEngine.getReferenceFromCollisionId(a_col[7]);

        int l_laserState = smLasers[a_index][0];

        if (l_tileReference == (l_laserState & GameEngine.LASER_TREF_MASK)) // laser might be finishing this tile
        {
            if (((l_laserState >> 20) & GameEngine.LASER_CNTR_MASK) == 0) // laser finished with this element
            {
                // Setting the status back to 0 and filling the tile field with all ones makes the
                // next tile hit count as new.
                l_laserState = (l_laserState & GameEngine.LASER_STAT_NEG_MASK);
                l_laserState = l_laserState & GameEngine.LASER_TREF_NEG_MASK | (unchecked((int)0xFFFFFFFF) & GameEngine.LASER_TREF_MASK);
                l_stateUpdate = true; // laser needs to know it can continue on
            }
        }
        else // laser is just starting on this element
        {
            // Bit 30 is the change flag. updateLaser reads it once to load the burn counter and
            // then clears it.
            l_laserState = l_laserState & GameEngine.LASER_CHNG_NEG_MASK | (0x00000001 & GameEngine.LASER_CHNG_MASK) << 30;
            l_laserState = l_laserState & GameEngine.LASER_STAT_NEG_MASK | (0x00000001 & GameEngine.LASER_STAT_MASK) << 24;
            l_laserState = l_laserState & GameEngine.LASER_TREF_NEG_MASK | l_tileReference & GameEngine.LASER_TREF_MASK;
        }

        smLasers[a_index][0] = l_laserState;
        smLasers[a_index][3] = a_col[2]; // the point of collision is the new end of the laser

        return l_stateUpdate;
    }

    /// <summary>
    /// Takes a ball's event and drives the smart bomb, freeze shot and magnet effects. The paddle's
    /// power-up bits in smPaddle[0][2] decide which effects apply. The smart-bomb slot used is the
    /// one with the ball's index.
    /// </summary>
    private static void notifyPowerUps(int a_ballIndex, int a_event, int a_colElement, int a_tileReference, bool a_ignoreMagnet)
    {
        int l_paddlePowerUpState = smPaddle[0][2];

        if ((l_paddlePowerUpState & GameEngine.PADDLE_STATE_POWER_UP_SMART_BOMB_MASK) != 0 || (l_paddlePowerUpState & GameEngine.PADDLE_STATE_POWER_UP_FREEZE_SHOT_MASK) != 0)
        {
            // A tile reference of -1 gives simplex type 0. Tiles of simplex type 1, 2 or 6 leave
            // the bomb slot untouched.
            int l_tileSimplexType = (a_tileReference == -1) ? 0 : GameEngine.getTileSimplexType(smTileVector[a_tileReference]);

            if (l_tileSimplexType != 1
                && l_tileSimplexType != 6)
            {
                if (l_tileSimplexType != 2)
                {
                    int l_smartBombState0 = smSmartBombs[a_ballIndex][0];
                    bool l_smartBombIsActive = (((l_smartBombState0 >> 31 & GameEngine.SMART_BOMB_ACTV_MASK) == 0 ? false : true));

                    // An idle slot is activated only while inactive bombs remain, and each
                    // activation uses one up. Its hit counter is 1 for a smart bomb and
                    // FREEZE_SHOT_COUNTER for a freeze shot; if both paddle bits are set, the
                    // smart-bomb value wins.
                    if (!l_smartBombIsActive && smNumOfInactiveSmartBombs > 0)
                    {
                        l_smartBombState0 |= (0x00000001 & GameEngine.SMART_BOMB_ACTV_MASK) << 31;
                        l_smartBombState0 |= 0x00000000 & GameEngine.SMART_BOMB_STAT_MASK;
                        l_smartBombState0 |= ((((l_paddlePowerUpState & GameEngine.PADDLE_STATE_POWER_UP_SMART_BOMB_MASK) != 0) ? 1 : GameEngine.FREEZE_SHOT_COUNTER) & GameEngine.SMART_BOMB_COUN_MASK) << 16;

                        smNumOfInactiveSmartBombs--;

                        l_smartBombIsActive = true;
                    }

                    if (l_smartBombIsActive)
                    {
                        int l_smartBombStatus = (l_smartBombState0 >> 24) & GameEngine.SMART_BOMB_STAT_MASK;

                        // Event 12 moves the status from 0 to 1. Event 14 with a_colElement above
                        // 4 then moves it from 1 to 2 and stores the tile reference, and
                        // checkPowerUpCollisions consumes status 2. Any other event leaves the
                        // status as it was.
                        if (l_smartBombStatus == 0)
                        {
                            if (a_event == 12)
                            {
                                l_smartBombStatus = 1;
                            }
                        }
                        else if (l_smartBombStatus == 1 && a_event == 14)
                        {
                            if (a_colElement > 4)
                            {
                                l_smartBombState0 = l_smartBombState0 & GameEngine.SMART_BOMB_TREF_NEG_MASK | a_tileReference & GameEngine.SMART_BOMB_TREF_MASK;
                                l_smartBombStatus = 2;
                            }
                        }

                        l_smartBombState0 = l_smartBombState0 & GameEngine.SMART_BOMB_STAT_NEG_MASK | (l_smartBombStatus & GameEngine.SMART_BOMB_STAT_MASK) << 24;
                    }

                    // The word is written back even when the bomb stays inactive, in which case it
                    // is unchanged.
                    smSmartBombs[a_ballIndex][0] = l_smartBombState0;
                }
            }
        }

        // Check if the paddle has magnet
        if (Statics.USE_POWERUP_MAGNET)
        {
            if ((l_paddlePowerUpState & GameEngine.PADDLE_STATE_POWER_UP_MAGNET_MASK) != 0)
            {
                // The magnet responds to event 12 only, and a_ignoreMagnet lets the caller skip
                // it. When it acts, element 1 of the ball is set to 17.
                bool l_isGenerated = (a_event == 12);

                if (l_isGenerated && !a_ignoreMagnet)
                {
                    smBalls[a_ballIndex][1] = 17;
                }
            }
        }
    }

    /// <summary>
    /// Traces the power-up in slot a_powerUpIndex against the playfield and returns true when it
    /// hit something on this call. Mine, rocket, grenade and bomb hits are recorded as status
    /// changes in the state word, which the update helpers then act on. A laser hit only sets the
    /// result; the hit data goes into smPhysicsColPoints[0] through collides.
    /// </summary>
    public static bool checkPowerUpCollisions(int a_powerUpType, int a_powerUpIndex)
    {
        bool l_collision = false;

        switch (a_powerUpType)
        {
            case GameEngine.OBJ_LASER:
                if (Statics.USE_POWERUP_LASER)
                {
                    int l_laserState = smLasers[a_powerUpIndex][0];

                    if ((l_laserState >> 31 & GameEngine.LASER_ACTV_MASK) == 1)
                    {
                        // Lasers come in groups of three per paddle: index / 3 picks the paddle
                        // and index % 3 the position. With width 40, index 2 fires from x + 10 +
                        // 20, that is x + 30. The three beams therefore sit at a quarter, half and
                        // three quarters of the width.
                        int l_paddleIndex = a_powerUpIndex / 3;
                        // The offset grows by a quarter of the paddle width per index within the
                        // paddle's three. With a width of 40, index 1 starts at x + 10 + 10, which
                        // is 20.
                        int l_offset = a_powerUpIndex % 3 * smPaddle[l_paddleIndex][14] / 4;

                        smLasers[a_powerUpIndex][1] = smPaddle[l_paddleIndex][4] + smPaddle[l_paddleIndex][14] / 4 + l_offset;
                        // Paddle 0 fires from one unit above its y. Any other paddle fires from
                        // one unit below its bottom edge, which is y plus its height in element
                        // 15.
                        smLasers[a_powerUpIndex][2] = smPaddle[l_paddleIndex][5] + (l_paddleIndex == 0 ? -1 : (smPaddle[l_paddleIndex][15] + 1));

                        // Element 3 is the beam's far end. It is measured from
                        // smLayersMetadata[smSOI][4], the y origin that the mine and rocket scans
                        // subtract before dividing by the block height. With smPlayfieldState 1
                        // the beam stops one unit past that origin.
                        if (smPlayfieldState == 1)
                        {
                            smLasers[a_powerUpIndex][3] = smLayersMetadata[smSOI][4] + 1;
                        }
                        else if (ElneNia.sm_currentGameMode == 1 && Statics.CHANGE_ONLY_REVOLUTION_MODE_FIELD_AND_PADDLE)
                        {
                            smLasers[a_powerUpIndex][3] = smLayersMetadata[smSOI][4] + (l_paddleIndex == 0 ? GameEngine.PHYSICS_BLOCK_HEIGHT * GameEngine.PADDLE_OFFSET_Y + GameEngine.LOWER_PADDLE_Y_OFFSET + smPaddle[l_paddleIndex][15] + 1 :
                                (GameEngine.PLAYFIELD_H - GameEngine.PADDLE_OFFSET_Y) * GameEngine.PHYSICS_BLOCK_HEIGHT - 1 + GameEngine.LOWER_PADDLE_Y_OFFSET);
                        }
                        else
                        {
                            smLasers[a_powerUpIndex][3] = smLayersMetadata[smSOI][4] + (l_paddleIndex == 0 ? GameEngine.PHYSICS_BLOCK_HEIGHT * GameEngine.PADDLE_OFFSET_Y + GameEngine.LOWER_PADDLE_Y_OFFSET + smPaddle[l_paddleIndex][15] + 1 :
                                (GameEngine.PLAYFIELD_H - GameEngine.PADDLE_OFFSET_Y) * GameEngine.PHYSICS_BLOCK_HEIGHT - 1 + GameEngine.LOWER_PADDLE_Y_OFFSET);
                        }

                        // The test segment is vertical, at the beam's x, from the start to the far
                        // end. The rocket branch below reads its hit point from the same
                        // smPhysicsColPoints[0].
                        l_collision = collides(smPhysicsColPoints[0], smLasers[a_powerUpIndex][1], smLasers[a_powerUpIndex][2], smLasers[a_powerUpIndex][1], smLasers[a_powerUpIndex][3], false);

                        // A burning laser (status 1) that no longer touches anything moves to
                        // status 2. updateLaser then turns status 2 into status 0 with a
                        // not-colliding event.
                        if (!l_collision && (l_laserState >> 24 & GameEngine.LASER_STAT_MASK) == 1)
                        {
                            l_laserState = l_laserState & GameEngine.LASER_STAT_NEG_MASK | (0x00000002 & GameEngine.LASER_STAT_MASK) << 24;
                        }
                    }

                    smLasers[a_powerUpIndex][0] = l_laserState;
                }
                break;

            case GameEngine.OBJ_MINE:
                if (Statics.USE_POWERUP_MINE)
                {
                    // Mines in status 2 have already been spent by updateMine and are skipped. The
                    // scan walks along the mine's row from the previous x to the current x, one
                    // block width at a time.
                    if ((smMines[a_powerUpIndex][0] >> 31 & GameEngine.MINE_ACTV_MASK) == 1 && (smMines[a_powerUpIndex][0] >> 16 & GameEngine.MINE_STAT_MASK) != 2)
                    {
                        int p_x0 = smMines[a_powerUpIndex][1];
                        int p_x1 = smMines[a_powerUpIndex][2];
                        int l_deltaX = p_x0;
                        int l_offset = GameEngine.PHYSICS_BLOCK_WIDTH;
                        // When both x values are equal the sign is -1. The first step is then
                        // clamped straight back to p_x1, so only the starting cell is tested.
                        int l_sign = (p_x1 > p_x0 ? 1 : -1);
                        do
                        {
                            int l_i = l_deltaX / GameEngine.PHYSICS_BLOCK_WIDTH;
                            // The row comes from y minus the layer's y origin. It stays the same
                            // for the whole horizontal scan.
                            int l_j = (smMines[a_powerUpIndex][3] - smLayersMetadata[smSOI][4]) / GameEngine.PHYSICS_BLOCK_HEIGHT;

                            int l_tile = GameEngine.getTileFromCollisionMap(0, l_i, l_j);
                            int l_tileType = GameEngine.getTypeFromCollisionId(l_tile);

                            // Any tile type above 2 stops the mine. Types 3 and 4 store the
                            // all-ones tile reference; higher types store the tile's own
                            // reference.
                            if (l_tileType > 2)
                            {
                                int l_mineState0 = smMines[a_powerUpIndex][0];
                                l_mineState0 = l_mineState0 & GameEngine.MINE_STAT_NEG_MASK | (0x00000001 & GameEngine.MINE_STAT_MASK) << 16;
                                l_mineState0 = l_mineState0 & GameEngine.MINE_TREF_NEG_MASK | (l_tileType < 5 ? unchecked((int)0xFFFFFFFF) : GameEngine.getReferenceFromCollisionId(l_tile)) & GameEngine.MINE_TREF_MASK;
                                smMines[a_powerUpIndex][0] = l_mineState0;
                                l_collision = true;
                                break;
                            }

                            // Steps are clamped to the end point. With x0 10, x1 45 and block
                            // width 16, positions 10, 26 and 42 are tested; the step to 58 is
                            // clamped to 45 and the loop ends.
                            l_deltaX += l_sign * l_offset;
                            l_deltaX = (l_sign == 1 ? System.Math.Min(l_deltaX, p_x1) : System.Math.Max(l_deltaX, p_x1));
                        }
                        while (l_deltaX != p_x1);

                        if (l_collision)
                        {
                            // On a hit, the current x becomes the tested position where the
                            // blocking tile was found.
                            smMines[a_powerUpIndex][2] = l_deltaX;
                        }
                    }
                }
                break;

            case GameEngine.OBJ_ROCKET:
                if (Statics.USE_POWERUP_ROCKET)
                {
                    int l_rocketState = smRockets[a_powerUpIndex][0];

                    if ((l_rocketState >> 31 & GameEngine.ROCKET_ACTV_MASK) != 0)
                    {
                        int l_rocketStatus = l_rocketState >> 16 & GameEngine.ROCKET_STAT_MASK;

                        // In status 0 the rocket is placed at the paddle centre and its path is
                        // measured with collides. On a hit, element 3 takes the y of the hit
                        // point.
                        if (l_rocketStatus == 0)
                        {
                            bool l_hit = false;

                            smRockets[a_powerUpIndex][1] = smPaddle[0][4] + (smPaddle[0][14] / 2);
                            smRockets[a_powerUpIndex][2] = smPaddle[0][5] - 1;

                            if (ElneNia.sm_currentGameMode == 1 && Statics.CHANGE_ONLY_REVOLUTION_MODE_FIELD_AND_PADDLE)
                            {
                                smRockets[a_powerUpIndex][3] = smLayersMetadata[smSOI][4] + GameEngine.PHYSICS_BLOCK_HEIGHT * GameEngine.PADDLE_OFFSET_Y + GameEngine.LOWER_PADDLE_Y_OFFSET + smPaddle[0][15] + 1;
                            }
                            else
                            {
                                smRockets[a_powerUpIndex][3] = smLayersMetadata[smSOI][4] + GameEngine.PHYSICS_BLOCK_HEIGHT * GameEngine.PADDLE_OFFSET_Y + GameEngine.LOWER_PADDLE_Y_OFFSET + smPaddle[0][15] + 1;
                            }

                            smRockets[a_powerUpIndex][3] = smLayersMetadata[smSOI][4] + GameEngine.PHYSICS_BLOCK_HEIGHT * GameEngine.PADDLE_OFFSET_Y + GameEngine.LOWER_PADDLE_Y_OFFSET + smPaddle[0][15] + 1;

                            l_hit = collides(smPhysicsColPoints[0], smRockets[a_powerUpIndex][1], smRockets[a_powerUpIndex][2], smRockets[a_powerUpIndex][1], smRockets[a_powerUpIndex][3], false);

                            if (l_hit)
                            {
                                smRockets[a_powerUpIndex][3] = smPhysicsColPoints[0][2];
                            }
                        }
                        else if (l_rocketStatus == 1)
                        {
                            // In status 1 the rocket sweeps from element 2 toward element 3,
                            // moving one block width toward smaller y per step. Any tile type
                            // above 4 stops it, setting status 2 and storing that tile's
                            // reference.
                            int p_y0 = smRockets[a_powerUpIndex][2];
                            int p_y1 = smRockets[a_powerUpIndex][3];
                            int l_deltaY = p_y0;
                            int l_offset = -GameEngine.PHYSICS_BLOCK_WIDTH;

                            do
                            {
                                int l_i = smRockets[a_powerUpIndex][1] / GameEngine.PHYSICS_BLOCK_WIDTH;
                                int l_j = (l_deltaY - smLayersMetadata[smSOI][4]) / GameEngine.PHYSICS_BLOCK_HEIGHT;

                                int l_tile = GameEngine.getTileFromCollisionMap(0, l_i, l_j);
                                int l_tileType = GameEngine.getTypeFromCollisionId(l_tile);

                                if (l_tileType != 0 && l_tileType > 4)
                                {
                                    l_rocketStatus = 2;
                                    l_rocketState = l_rocketState & GameEngine.ROCKET_STAT_NEG_MASK | (l_rocketStatus & GameEngine.ROCKET_STAT_MASK) << 16;
                                    l_rocketState = l_rocketState & GameEngine.ROCKET_TREF_NEG_MASK | (l_tileType < 5 ? unchecked((int)0xFFFFFFFF) : GameEngine.getReferenceFromCollisionId(l_tile)) & GameEngine.ROCKET_TREF_MASK;
                                    smRockets[a_powerUpIndex][0] = l_rocketState;

                                    l_collision = true;
                                    break;
                                }

                                l_deltaY += l_offset;
                                // Max clamps the sweep at the end point. From y0 100 to y1 60 with
                                // a step of 16, rows at 100, 84 and 68 are tested; the step to 52
                                // is clamped to 60 and the loop ends.
                                l_deltaY = System.Math.Max(l_deltaY, p_y1);
                            }
                            while (l_deltaY != p_y1);

                            if (l_collision)
                            {
                                // The hit y becomes the rocket's end point, element 3.
                                smRockets[a_powerUpIndex][3] = l_deltaY;
                            }
                        }
                    }
                }
                break;

            case GameEngine.OBJ_GRENADE:
                if (Statics.USE_POWERUP_GRENADE)
                {
                    int l_grenadeState = smGrenades[a_powerUpIndex][0];
                    int l_grenadeStatus = l_grenadeState >> 16 & GameEngine.GRENADE_STAT_MASK;

                    // A grenade in status 2 collides exactly once: it moves to status 3 and the
                    // call returns true. Grenades in any other status pass through unchanged.
                    if (l_grenadeStatus == 2)
                    {
                        l_grenadeStatus = 3;
                        l_collision = true;

                        l_grenadeState = l_grenadeState & GameEngine.GRENADE_STAT_NEG_MASK | (l_grenadeStatus & GameEngine.GRENADE_STAT_MASK) << 16;
                    }

                    smGrenades[a_powerUpIndex][0] = l_grenadeState;
                }
                break;

            case GameEngine.OBJ_SMART_BOMB:
            case GameEngine.OBJ_FREEZE_SHOT:
                if (Statics.USE_POWERUP_SMART_BOMB || Statics.USE_POWERUP_FREEZE_SHOT)
                {
                    int l_smartBombState = smSmartBombs[a_powerUpIndex][0];

                    if ((l_smartBombState >> 31 & GameEngine.SMART_BOMB_ACTV_MASK) != 0)
                    {
                        // Status 2, set by notifyPowerUps, spends one hit from the counter at bit
                        // 16. With a counter of 3, the first two calls go back to status 1 with
                        // counters 2 and 1. The third call reaches 0 and sets status 3, leaving
                        // the counter field at 1.
                        if ((l_smartBombState >> 24 & GameEngine.SMART_BOMB_STAT_MASK) == 2)
                        {
                            int l_counter = (l_smartBombState >> 16 & GameEngine.SMART_BOMB_COUN_MASK) - 1;

                            if (l_counter == 0)
                            {
                                l_smartBombState = l_smartBombState & GameEngine.SMART_BOMB_STAT_NEG_MASK | (0x00000003 & GameEngine.SMART_BOMB_STAT_MASK) << 24;
                            }
                            else
                            {
                                l_smartBombState = l_smartBombState & GameEngine.SMART_BOMB_STAT_NEG_MASK | (0x00000001 & GameEngine.SMART_BOMB_STAT_MASK) << 24;
                                l_smartBombState = l_smartBombState & GameEngine.SMART_BOMB_COUN_NEG_MASK | (l_counter & GameEngine.SMART_BOMB_COUN_MASK) << 16;
                            }

                            smSmartBombs[a_powerUpIndex][0] = l_smartBombState;

                            l_collision = true;
                        }
                    }
                }
                break;
            default:
                break;
        }

        return l_collision;
    }

    /// <summary>
    /// Runs the per-frame update for one power-up slot, where a_deltaTime is the elapsed time.
    /// Returns the state-change event from the matching helper, or 0 for the kinds handled directly
    /// here.
    /// </summary>
    public static int updatePowerUps(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
    {
        int l_stateChangeEvent = 0;
        switch (a_powerUp)
        {
            // Laser power up
            case GameEngine.OBJ_LASER:
                if (Statics.USE_POWERUP_LASER)
                {
                    l_stateChangeEvent = updateLaser(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // Mine power up
            case GameEngine.OBJ_MINE:
                if (Statics.USE_POWERUP_MINE)
                {
                    l_stateChangeEvent = updateMine(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // Rocket power up
            case GameEngine.OBJ_ROCKET:
                if (Statics.USE_POWERUP_ROCKET)
                {
                    l_stateChangeEvent = updateRocket(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // Grenade power up
            case GameEngine.OBJ_GRENADE:
                if (Statics.USE_POWERUP_GRENADE)
                {
                    l_stateChangeEvent = updateGrenade(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // Nuke power up
            case GameEngine.OBJ_NUKE:
                if (Statics.USE_POWERUP_NUKE)
                {
                    l_stateChangeEvent = updateNuke(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // Smart Bomb and Freeze Shot power ups
            case GameEngine.OBJ_SMART_BOMB:
            case GameEngine.OBJ_FREEZE_SHOT:
                if (Statics.USE_POWERUP_SMART_BOMB || Statics.USE_POWERUP_FREEZE_SHOT)
                {
                    l_stateChangeEvent = updateSmartBomb(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // Unstoppable balls power up
            case GameEngine.OBJ_UNSTOPPABLE:
                if (Statics.USE_POWERUP_UNSTOPPABLE)
                {
                    l_stateChangeEvent = updateUnstoppable(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // Ball control power up
            case GameEngine.OBJ_BALL_CONTROL:
                if (Statics.USE_POWERUP_BALL_CONTROL)
                {
                    l_stateChangeEvent = updateBallControl(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // Magnet power up
            case GameEngine.OBJ_MAGNET:
                if (Statics.USE_POWERUP_MAGNET && !smMagnetOn)
                {
                    // The XOR toggles the paddle's magnet bit while smMagnetOn is false, so two
                    // calls in that state cancel each other out.
                    smPaddle[0][2] = smPaddle[0][2] ^ GameEngine.PADDLE_STATE_POWER_UP_MAGNET_MASK;
                }
                break;

            // Mix power up
            case GameEngine.OBJ_MIX:
                if (Statics.USE_POWERUP_MIX)
                {
                    l_stateChangeEvent = updateMix(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            // 2X and 4X score multiplier
            case GameEngine.OBJ_2X:
            case GameEngine.OBJ_4X:
                if (Statics.USE_POWERUP_2X || Statics.USE_POWERUP_4X)
                {
                    l_stateChangeEvent = updateNx(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;
            
            // Big paddle
            case GameEngine.OBJ_BIG_PADDLE:
                if (Statics.USE_POWERUP_BIG_PADDLE)
                {
                    // Big and small paddles share smPaddleSizeChangeTime, which is floored at 0.
                    // When it reaches 0 the width returns to normal around the centre: from big 56
                    // to normal 40, x moves right by 8. The XOR then flips the big-paddle bit.
                    smPaddleSizeChangeTime = Math.Max(0, smPaddleSizeChangeTime - a_deltaTime);
                    if (smPaddleSizeChangeTime == 0)
                    {
                        smPaddle[0][4] += (GameEngine.POWER_UP_BIG_PADDLE_WIDTH - GameEngine.PADDLE_WIDTH) / 2;
                        smPaddle[0][14] = GameEngine.PADDLE_WIDTH;
                        smPaddle[1][4] += (GameEngine.POWER_UP_BIG_PADDLE_WIDTH - GameEngine.PADDLE_WIDTH) / 2;
                        smPaddle[1][14] = GameEngine.PADDLE_WIDTH;
                        smPaddle[0][2] = smPaddle[0][2] ^ GameEngine.PADDLE_STATE_POWER_UP_BIG_MASK;
                    }
                }
                break;

            // Small paddle
            case GameEngine.OBJ_SMALL_PADDLE:
                if (Statics.USE_POWERUP_SMALL_PADDLE)
                {
                    smPaddleSizeChangeTime = Math.Max(0, smPaddleSizeChangeTime - a_deltaTime);
                    if (smPaddleSizeChangeTime == 0)
                    {
                        // Restoring from small adds half the negative difference to x. With small
                        // 24 and normal 40, x moves 8 left as the paddle widens by 16.
                        smPaddle[0][4] += (GameEngine.POWER_UP_SMALL_PADDLE_WIDTH - GameEngine.PADDLE_WIDTH) / 2;
                        smPaddle[0][14] = GameEngine.PADDLE_WIDTH;
                        smPaddle[1][4] += (GameEngine.POWER_UP_SMALL_PADDLE_WIDTH - GameEngine.PADDLE_WIDTH) / 2;
                        smPaddle[1][14] = GameEngine.PADDLE_WIDTH;
                        smPaddle[0][2] = smPaddle[0][2] ^ GameEngine.PADDLE_STATE_POWER_UP_SMALL_MASK;
                    }
                }
                break;

            // Mirror
            case GameEngine.OBJ_MIRROR:
                if (Statics.USE_POWERUP_MIRROR)
                {
                    l_stateChangeEvent = updateMirror(a_powerUp, a_powerUpIndex, a_deltaTime);
                }
                break;

            default:
                break;
        }

        return l_stateChangeEvent;
    }

    /// <summary>
    /// Advances one laser slot. It consumes the change flag set by updateLaserStatusAfterCollision,
    /// counts the burn down, resolves status 2 and runs the shared laser timer. Returns
    /// EVENT_STATE_CHANGE_POWER_UP_COLLIDING when burning starts on a tile, and
    /// EVENT_STATE_CHANGE_POWER_UP_NOT_COLLIDING when the beam stops touching.
    /// </summary>
    private static int updateLaser(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
    {
        int l_stateChangeEvent = 0;

        int l_laserState0 = smLasers[a_powerUpIndex][0];

        if ((l_laserState0 >> 31 & GameEngine.LASER_ACTV_MASK) != 0)
        {
            int l_laserStatus = l_laserState0 >> 24 & GameEngine.LASER_STAT_MASK;

            if (l_laserStatus == 1) // laser is burning
            {
                bool l_stateChanged = (l_laserState0 >> 30 & GameEngine.LASER_CHNG_MASK) != 0 ? true : false;

                if (l_stateChanged)
                {
                    // The counter is loaded once per new tile: with
                    // LASER_BURNING_TIME_FOR_UNBREAKABLE_TILES for simplex type 2, and with
                    // LASER_BURNING_TIME_DEFAULT otherwise.
                    if (GameEngine.getTileSimplexType(smTileVector[l_laserState0 & GameEngine.LASER_TREF_MASK]) == 2) // Make it burn a bit more
                    {
                        l_laserState0 = l_laserState0 & GameEngine.LASER_CNTR_NEG_MASK | (GameEngine.LASER_BURNING_TIME_FOR_UNBREAKABLE_TILES & GameEngine.LASER_CNTR_MASK) << 20;
                    }
                    else // Make it burn at the default speed
                    {
                        l_laserState0 = l_laserState0 & GameEngine.LASER_CNTR_NEG_MASK | (GameEngine.LASER_BURNING_TIME_DEFAULT & GameEngine.LASER_CNTR_MASK) << 20;
                    }

                    l_stateChangeEvent = GameEngine.EVENT_STATE_CHANGE_POWER_UP_COLLIDING;
                }
                else if (sm250msTick)
                {
                    // The decrement happens only when sm250msTick is set, and it stops at 0. A
                    // counter of 3 becomes 2, 1, then 0 over three such calls, after which
                    // updateLaserStatusAfterCollision lets the laser move on.
                    int l_counter = (l_laserState0 >> 20 & GameEngine.LASER_CNTR_MASK) - 1;

                    if (l_counter >= 0)
                    {
                        l_laserState0 = l_laserState0 & GameEngine.LASER_CNTR_NEG_MASK | (l_counter & GameEngine.LASER_CNTR_MASK) << 20;
                    }
                }

                // The change flag is cleared on every burning update, so the counter is loaded
                // only on the first update after a new tile.
                l_laserState0 &= GameEngine.LASER_CHNG_NEG_MASK;
            }
            else if (l_laserStatus == 2)
            {
                l_laserState0 = l_laserState0 & GameEngine.LASER_STAT_NEG_MASK;
                l_stateChangeEvent = GameEngine.EVENT_STATE_CHANGE_POWER_UP_NOT_COLLIDING;
            }

            // Only slot 0 decrements the timer that all lasers share, so the timer falls once per
            // pass over the slots, however many slots there are.
            if (a_powerUpIndex == 0)
            {
                smLaserPowerUpTime -= a_deltaTime;
            }
        }

        // Once the timer runs out, each slot updated is deactivated. Only the last slot,
        // POWER_UP_NUM_OF_LASERS - 1, flips the paddle's laser bit, so the bit is toggled once per
        // pass rather than once per slot.
        if (smLaserPowerUpTime <= 0)
        {
            if (a_powerUpIndex == (GameEngine.POWER_UP_NUM_OF_LASERS - 1))
            {
                smPaddle[0][2] = smPaddle[0][2] ^ GameEngine.PADDLE_STATE_POWER_UP_LASER_MASK;
            }
            l_laserState0 &= GameEngine.LASER_ACTV_NEG_MASK;
        }

        smLasers[a_powerUpIndex][0] = l_laserState0;

        return l_stateChangeEvent;
    }

    /// <summary>
    /// Advances one mine slot. A mine marked as hit (status 1) is retired, and a flying mine
    /// (status 0) is moved and steered. Returns EVENT_STATE_CHANGE_POWER_UP_COLLIDING on the call
    /// that retires a mine.
    /// </summary>
    private static int updateMine(int a_powerUp, int a_powerUpIndex, int a_deltaTime)
    {
        int l_stateChangeEvent = 0;

        int l_mineState0 = smMines[a_powerUpIndex][0];

        if ((l_mineState0 >> 31 & GameEngine.MINE_ACTV_MASK) == 1)
        {
            int l_mineStatus = l_mineState0 >> 16 & GameEngine.MINE_STAT_MASK;

            if (l_mineStatus == 1) // mine has hit a tile
            {
                // Retiring clears the active bit and sets status 2. checkPowerUpCollisions skips
                // status 2, and activatePowerUps can reuse the slot because it only needs the
                // active bit clear.
                l_mineState0 &= GameEngine.MINE_ACTV_NEG_MASK;
                l_mineState0 = l_mineState0 & GameEngine.MINE_STAT_NEG_MASK | (0x00000002 & GameEngine.MINE_STAT_MASK) << 16;
                l_stateChangeEvent = GameEngine.EVENT_STATE_CHANGE_POWER_UP_COLLIDING;
                ++smNumOfKilledMines;
            }
            else if (l_mineStatus == 0) // flying towards a tile
            {
                // The previous x takes the current x before the move, giving
                // checkPowerUpCollisions a segment to scan. Positions advance by speed times
                // a_deltaTime shifted right by 10, which divides by 1024: a speed of 2048 over 16
                // time units moves 32.
                smMines[a_powerUpIndex][1] = smMines[a_powerUpIndex][2];
                smMines[a_powerUpIndex][2] += (smMines[a_powerUpIndex][4] * a_deltaTime) >> 10;
                smMines[a_powerUpIndex][3] += (GameEngine.MINE_SPEED_UP * a_deltaTime) >> 10;
                // The deviation is the horizontal distance from the paddle centre in whole blocks,
                // truncated toward 0, so a mine less than one block from the centre gets no
                // correction. The velocity change has the opposite sign to the deviation and grows
                // with its square. For a mine 48 right of centre with block width 16, the
                // deviation is 3, so MINE_K * 9 * a_deltaTime >> 10 is subtracted.
                int l_deviation = (smMines[a_powerUpIndex][1] - (smPaddle[0][4] + (smPaddle[0][14] / 2))) / GameEngine.PHYSICS_BLOCK_WIDTH;
                smMines[a_powerUpIndex][4] += ((l_deviation > 0 ? -1 : 1) * ((GameEngine.MINE_K * l_deviation * l_deviation * a_deltaTime) >> 10));
            }
        }

        // Once every mine has been spent, the paddle's mine bit is cleared.
        if (smNumOfKilledMines == GameEngine.POWER_UP_NUM_OF_MINES)
        {
            smPaddle[0][2] = smPaddle[0][2] & ~GameEngine.PADDLE_STATE_POWER_UP_MINE_MASK;
        }

        // The state word is written back even when the mine was idle, in which case it is
        // unchanged.
        smMines[a_powerUpIndex][0] = l_mineState0;

        return l_stateChangeEvent;
    }
}
