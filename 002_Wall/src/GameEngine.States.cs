/*
 * Drives one frame of a paddle-and-ball game held entirely in static fields. logicUpdate is the
 * per-frame entry: it turns pointer input into direction and action flags, advances the point
 * display and a 250 ms tick, then calls update. update moves the camera, runs the minigame state
 * machine and the playfield, and then dispatches or drops the events queued during the step.
 * Events are packed into an int queue by addEvent and unpacked by clearEventQueue, which passes
 * each one to VisualEngine.notify and triggerSoundFx. Each state handler picks the next state by
 * setting smMinigameState, smStateDuration and smStateTime.
 */
using System;
public partial class GameEngine
{
    /// <summary>
    /// Sums the four destroyed-brick counters; for example, 3 basic, 2 rock, 1 metal and 0
    /// unbreakable give 6.
    /// </summary>
    public static int getBrickPile()
    {
        return sm_basicBricksDestroyed + sm_rockBricksDestroyed + sm_metalBricksDestroyed + sm_unbreakableBricksDestroyed;
    }

    /// <summary>
    /// Zeroes the per-session counters; the three bonus and boss counters are zeroed only when
    /// ultimate mode is compiled in, and otherwise keep their values.
    /// </summary>
    public static void resetStatistics()
    {
        sm_powerUpsAcquired = 0;
        sm_basicBricksDestroyed = 0;
        sm_rockBricksDestroyed = 0;
        sm_metalBricksDestroyed = 0;
        sm_unbreakableBricksDestroyed = 0;
        sm_paddlesLost = 0;
        sm_bossesDestroyed = 0;
        sm_timesNuked = 0;
        if (Statics.INCLUDE_ULTIMATE_MODE)
        {
            sm_bonusLevelsPlayed = 0;
            sm_bonusLevelsCompleted = 0;
            sm_bossLevelsPlayed = 0;
        }
        sm_classicModeLevelsPlayed = 0;
        sm_classicModeTimesPlayed = 0;
        sm_extraPaddles = 0;
    }

    /// <summary>
    /// Stores the screen size and puts the camera, the 250 ms tick, the multiplier and input back
    /// to their starting values; it leaves lives, points and time alone, which resetGame handles.
    /// </summary>
    public static void reset(int aScreenWidth, int aScreenHeight)
    {
        smScreenWidth = aScreenWidth;
        smScreenHeight = aScreenHeight;
        smIsGameOver = false;
        smIsTowerSegmentAccomplished = false;
        smCameraX = 0;
        smCameraY = 0;
        smCameraTargetX = 0;
        smCameraTargetY = 0;
        smCameraMode = 0;
        sm250msTickCounter = 0;
        smMinigameState = 1;
        smCurrentMultiplier = 1;
        // The multiplier colour starts at -1, while the multiplier itself starts at 1.
        smCurrentMultiplierColor = -1;
        resetKeys();
        if (Statics.USE_TOUCH_SCREEN && Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION) {
            resetPointer();
        }
    }

    /// <summary>
    /// Starts a new game at minigame state 1 with 5 lives and zero points and time, so the next
    /// updateMinigame runs handleStateStart.
    /// </summary>
    public static void resetGame()
    {
        smMinigameState = 1;
        smLives = 5;
        smPoints = 0;
        smStartPoints = 0;
        smTime = 0;
    }

    /// <summary>
    /// The playfield size is set to 20 by 17 before initMinigame and calculateTranspose run, so
    /// both see these dimensions.
    /// </summary>
    public static void init()
    {
        PLAYFIELD_W = 20;
        PLAYFIELD_H = 17;
        initMinigame();
        calculateTranspose();
    }

    /// <summary>
    /// Only acts when the screen size can change; the camera then snaps to its target and mode 0
    /// stops any eased move that was under way.
    /// </summary>
    public static void recalculateTranspose()
    {
        if (Statics.SCREEN_SIZE_CHANGES)
        {
            // smTransposeX is zeroed before calculateTranspose runs again.
            smTransposeX = 0;
            calculateTranspose();
            smCameraX = smCameraTargetX;
            smCameraY = smCameraTargetY;
            smCameraMode = 0;
        }
    }

    /// <summary>
    /// Starts a 500 ms count-up of the displayed score from the current real total to the new
    /// total. A second call during the count-up restarts it from the real total, so the display can
    /// jump forward: at 100 points, adding 200 and then 50 makes the count-up run from 300 to 350.
    /// </summary>
    public static void addPoints(int addedPoints)
    {
        smStartPoints = smPoints;
        smPointTimer = 0;
        smPoints += addedPoints;
        // Clamps the score to nine digits, 999999999.
        smPoints = Math.Min(smPoints, 999999999);
        if (Statics.BUFFERED_HUD_IMAGE) {
            addEvent(EVENT_UPDATE_HUD, 0, 0);
        }
    }

    /// <summary>
    /// Runs one frame of a_deltaTime milliseconds: input, timers and idle power-up, then one or
    /// more update and VisualEngine.logicUpdate cycles, and finally it clears the one-frame input
    /// flags.
    /// </summary>
    public static void logicUpdate(int a_deltaTime)
    {
        if (Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
        {
            // Screen-space bounds of paddle 0, taken from its world position (fields 4 and 5) and
            // its size (fields 14 and 15), are used below to split pointer input into left and
            // right zones.
            sm_paddleLevelY0 = worldToScreenY(smPaddle[0][5]);
            sm_paddleLevelY1 = worldToScreenY(smPaddle[0][5] + smPaddle[0][15]);
            sm_paddleAreaX0 = worldToScreenX(smPaddle[0][4]);
            sm_paddleAreaX1 = worldToScreenX(smPaddle[0][4] + smPaddle[0][14]);
            // While POINTER_ACTION_USED stays true, a held pointer in state 1 does not raise a new
            // action; handleStatePlay sets that flag when it consumes the action.
            if (sm_pointerVars[0] == 1)
            {
                if (!POINTER_ACTION && !POINTER_ACTION_USED)
                {
                    POINTER_ACTION = true;
                    POINTER_ACTION_USED = false;
                }
            }
            else if (sm_pointerVars[0] == 3)
            {
                // The left zone ends at the paddle's midpoint and the right zone starts after it,
                // and integer halving can leave a gap. With x0 = 10 and x1 = 41 the half-width is
                // 15, so x below 25 is left, x above 26 is right, and 25 and 26 are neither.
                if (sm_pointerVars[2] < sm_paddleAreaX0 + (sm_paddleAreaX1 - sm_paddleAreaX0) / 2)
                {
                    POINTER_LEFT = true;
                    POINTER_RIGHT = false;
                }
                else if (sm_pointerVars[2] > sm_paddleAreaX1 - (sm_paddleAreaX1 - sm_paddleAreaX0) / 2)
                {
                    POINTER_LEFT = false;
                    POINTER_RIGHT = true;
                }
                else
                {
                    POINTER_LEFT = false;
                    POINTER_RIGHT = false;
                }
            }
            else
            {
                resetPointer();
            }
        }
        // The idle power-up timer runs on every frame, but it is held at zero whenever field 2 of
        // the current layer's metadata is 0.
        smPointTimer += a_deltaTime;
        smIdlePowerUpTimer += a_deltaTime;
        if (smLayersMetadata[smSOI][2] == 0) {
            smIdlePowerUpTimer = 0;
        }
        // After more than 8000 ms, if the tuned idle power-up type is available, a box is dropped
        // at column 10 (PLAYFIELD_W / 2) and row 1 of the current layer, and the timer starts
        // again.
        if (smIdlePowerUpTimer > 8000 && POWERUP_AVAILABLE[Tuner.IDLE_POWERUP_TYPE]) {
            smIdlePowerUpTimer = 0;
            addPowerUpBox(playfieldToWorld(smSOI, PLAYFIELD_W / 2, true), playfieldToWorld(smSOI, 1, false), true);
        }
        // Linear count-up over 500 ms; for example, going from 100 to 300 points, 250 ms in shows
        // 100 + 200 * 250 / 500 = 200.
        if (smPointTimer < 500) {
            smDisplayedPoints = smStartPoints + (smPoints - smStartPoints) * smPointTimer / 500;
        } else {
            smDisplayedPoints = smPoints;
        }
        // Test mode runs several simulation cycles per frame, each with the same a_deltaTime, and
        // presses the action key on every 250 ms tick unless manual override is on.
        if (TEST_MODE_ON)
        {
            try
            {
                // Under manual override only one cycle runs; otherwise OBJ_STRUCTURE_SIZE cycles
                // run.
                int c = smTestModeManualOverride ? 1 : OBJ_STRUCTURE_SIZE;
                for (int numOfUpdateCycles = 0; numOfUpdateCycles < c; numOfUpdateCycles++)
                {
                    update250msTimer(a_deltaTime);
                    if (sm250msTick && !smTestModeManualOverride)
                    {
                        KEY_ACTION_PRESSED = true;
                    }
                    update(a_deltaTime, true);
                    VisualEngine.logicUpdate(a_deltaTime);
                    if (!smTestModeManualOverride)
                    {
                        checkTestModeConditions();
                    }
                    // The one-frame input flags are cleared after each test cycle, so a simulated
                    // press lasts exactly one cycle.
                    KEY_ACTION_PRESSED = false;
                    KEY_ACTION_RELEASED = false;
                    smPowerUpsActivated = false;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                while (true)
                {
                }
            }
        }
        else
        {
            update250msTimer(a_deltaTime);
            update(a_deltaTime, true);
            VisualEngine.logicUpdate(a_deltaTime);
        }
        // Without ENSURE_KEY_ACTION_PRESSED, a press or release counts for exactly one frame. With
        // it, the flags stay set until handleStatePlay consumes them.
        if (!Statics.ENSURE_KEY_ACTION_PRESSED) {
            KEY_ACTION_PRESSED = false;
            KEY_ACTION_RELEASED = false;
        }
        smPowerUpsActivated = false;
    }

    /// <summary>
    /// Fires at most one tick per call and carries the remainder: a counter of 240 plus a delta of
    /// 30 gives a tick and leaves 20. A delta of 600 still gives a single tick and leaves 350, so a
    /// second tick comes on the next call.
    /// </summary>
    private static void update250msTimer(int a_deltaTime)
    {
        sm250msTickCounter += a_deltaTime;
        if (sm250msTickCounter >= 250)
        {
            sm250msTickCounter -= 250;
            sm250msTick = true;
        }
        else
        {
            sm250msTick = false;
        }
    }

    private static void checkTestModeConditions()
    {
    }

    /// <summary>
    /// Sets the direction and action flags from a key event; a_event 0 means pressed and any other
    /// value means released.
    /// </summary>
    public static void keyEventOccurred(int a_event, int a_key)
    {
        if (Statics.RESET_KEYS_ON_KEY_EVENT)
        {
            resetKeys();
            if (Statics.USE_TOUCH_SCREEN && Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
            {
                resetPointer();
            }
        }
        // With USE_TAP_MOVEMENT, a press stores its time in milliseconds if none is pending. A
        // release within 100 ms of that press counts as a tap, and a second press while one is
        // pending clears the stored time.
        bool isKeyPressed = a_event == 0;
        if (Statics.USE_TAP_MOVEMENT)
        {
            if (isKeyPressed && pressedTime == -1)
            {
                pressedTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            }
            else if (!isKeyPressed && DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - pressedTime < 100)
            {
                // A tap on key 52 or 54 sets the matching direction for a 750 ms paddle step,
                // applied only to paddles whose speed field 6 is exactly PADDLE_MIN_SPEED in
                // either direction. The direction flags are then cleared again.
                if (a_key == 52 || a_key == 54)
                {
                    if (a_key == 52)
                    {
                        KEY_LEFT = true;
                    }
                    else
                    {
                        KEY_RIGHT = true;
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        if (Math.Abs(smPaddle[i][6]) == PADDLE_MIN_SPEED)
                        {
                            update(smPaddle[i], i, 750);
                        }
                    }
                    KEY_LEFT = false;
                    KEY_RIGHT = false;
                }
                pressedTime = -1;
            }
            else
            {
                pressedTime = -1;
            }
        }
        
        // Keys 52 and 54 hold direction for as long as they are pressed, and 53 gives one-shot
        // pressed and released flags. Keys 50 and 56 only act when ElneNia.sm_cheatEnabled is set.
        switch (a_key)
        {
            case 52:
                KEY_LEFT = isKeyPressed;
                break;
            case 54:
                KEY_RIGHT = isKeyPressed;
                break;
            case 50:
                // Key 50 acts on both press and release, unlike key 56, which only acts on press.
                if (ElneNia.sm_cheatEnabled)
                {
                    smShowDifficulty = true;
                    smBonusCheat = true;
                }
                break;
            case 56:
                // Outside game mode 2, key 56 sets playfield state 2, which makes
                // handleStateReadyToPlay add a secondary paddle. In game mode 2 it jumps straight
                // to state 8.
                if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_cheatEnabled && ElneNia.sm_currentGameMode != 2 && isKeyPressed)
                {
                    smShowDifficulty = false;
                    smPlayfieldState = 2;
                }
                if (ElneNia.sm_cheatEnabled && ElneNia.sm_currentGameMode == 2 && isKeyPressed)
                {
                    smMinigameState = 8;
                }
                break;
            case 53:
                KEY_ACTION_PRESSED = isKeyPressed;
                KEY_ACTION_RELEASED = !isKeyPressed;
                break;
        }
        
    }

    public static void resetKeys()
    {
        KEY_LEFT = false;
        KEY_RIGHT = false;
        KEY_ACTION = false;
        KEY_ACTION_PRESSED = false;
        KEY_ACTION_RELEASED = false;
    }

    /// <summary>
    /// The order matters: the camera moves first, then the state machine, then the playfield.
    /// Events from all three are then passed to VisualEngine and sound, or thrown away unseen when
    /// a_sendEvents is false.
    /// </summary>
    public static void update(int a_deltaTime, bool a_sendEvents)
    {
        updateCamera(a_deltaTime);
        updateMinigame(a_deltaTime);
        updatePlayfield(a_deltaTime);
        if (a_sendEvents) {
            clearEventQueue();
        } else {
            // Only the count is reset here, so the queued events are dropped without notifying
            // anyone.
            smNumOfEvents = 0;
        }
    }

    /// <summary>
    /// Packs one event into smEventQueue; only the low byte of a_event picks the layout and fills
    /// the top byte of the packed word.
    /// </summary>
    public static void addEvent(int a_event, int a_arg0, int a_arg1)
    {
        // When the count reaches 147, the queued events are dispatched first so that the queue
        // starts empty again.
        if (smNumOfEvents >= 147) {
            Debugger.verbose("NOTE: event queue is full and will be cleared");
            clearEventQueue();
        }
        // Event 10 uses three slots. The other two groups use one slot each, giving 8 bits to one
        // argument and 16 bits to the other, so the values must fit or they are cut.
        switch (a_event & 0xFF) {
            case 10:
                // The first slot keeps the rest of a_event above its low byte, so clearEventQueue
                // can rebuild the whole code. The two post-increments plus the shared increment
                // after the switch add up to three slots.
                smEventQueue[smNumOfEvents++] = a_event << 24 | (a_event >> 8);
                smEventQueue[smNumOfEvents++] = a_arg0;
                smEventQueue[smNumOfEvents] = a_arg1;
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 35:
            case 36:
            case 40:
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
            case 60:
            case 61:
            case 62:
            case 63:
            case 64:
            case 66:
            case 70:
                // Layout: event, then arg0's low 8 bits, then arg1's low 16 bits. For example,
                // addEvent(40, 3, 500) stores 40 << 24 | 3 << 16 | 500.
                smEventQueue[smNumOfEvents] = a_event << 24 | (a_arg0 & 0xFF) << 16 | (a_arg1 & 0xFFFF);
                break;
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 37:
            case 71:
            case 74:
            case 76:
            case 77:
            case 78:
            case 79:
            case 80:
            case 81:
            case 82:
            case 83:
            case 84:
            case 85:
            case 86:
            case 87:
            case 88:
                // This layout swaps which argument gets 16 bits: arg1's low 8 bits go in bits 16
                // to 23 and arg0's low 16 bits go at the bottom.
                smEventQueue[smNumOfEvents] = a_event << 24 | (a_arg1 & 0xFF) << 16 | (a_arg0 & 0xFFFF);
                break;
        }
        smNumOfEvents++;
    }

    /// <summary>
    /// Unpacks each queued event, hands it to VisualEngine.notify and triggerSoundFx in queue
    /// order, and then empties the queue.
    /// </summary>
    public static void clearEventQueue()
    {
        int eventId = 0;
        int a0 = 0;
        int a1 = 0;

        for (int i = 0; i < smNumOfEvents; i++) {
            eventId = smEventQueue[i] >> 24;
            switch (eventId) {
                // Rebuilds the full code of event 10 from its first slot and then reads the two
                // argument slots. For a_event 0x20A, the slot holds 10 << 24 | 2; shifting it left
                // by 8 drops the 10 and gives 0x200, and OR with 10 gives back 0x20A.
                case 10:
                    eventId |= smEventQueue[i++] << 8;
                    a1 = smEventQueue[i++];
                    a0 = smEventQueue[i];
                    break;
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 35:
                case 36:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 60:
                case 61:
                case 62:
                case 63:
                case 64:
                case 66:
                    // Because the fields are swapped back on decoding, notify gets (eventId, arg0,
                    // arg1) in the order addEvent was given them; for 40, 3, 500 that is
                    // notify(40, 3, 500).
                    a1 = smEventQueue[i] >> 16 & 0xFF;
                    a0 = smEventQueue[i] & 0xFFFF;
                    break;
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 37:
                case 71:
                case 74:
                case 76:
                case 77:
                case 78:
                case 79:
                case 80:
                case 81:
                case 82:
                case 83:
                case 84:
                case 85:
                case 86:
                case 87:
                case 88:
                    // This is the mirror of the second packing layout, and notify again gets arg0
                    // first and arg1 second.
                    a1 = smEventQueue[i] & 0xFFFF;
                    a0 = smEventQueue[i] >> 16 & 0xFF;
                    break;
                // Event 70 is packed with the first layout, but only the low byte of arg0 is
                // passed on, and the second value is always 0.
                case 70:
                    a0 = 0;
                    a1 = smEventQueue[i] >> 16 & 0xFF;
                    break;
            }
            VisualEngine.notify(eventId, a1, a0);
            triggerSoundFx(eventId);
        }
        smNumOfEvents = 0;
    }

    /// <summary>
    /// Mode 1 eases toward the target, mode 2 snaps to it at once, and mode 0 leaves the camera
    /// where it is.
    /// </summary>
    private static void updateCamera(int a_deltaTime)
    {
        smCameraMoveTime = Math.Min(smCameraMoveTime + a_deltaTime, smCameraMoveDuration);
        switch (smCameraMode) {
            // When the move duration is 0, the clamped time equals the duration at once, so the
            // camera snaps instead of dividing by zero. handleStateNewTowerSegment relies on this
            // when it sets the duration to 0.
            case 1:
                if (smCameraMoveTime == smCameraMoveDuration) {
                    smCameraX = smCameraTargetX;
                    smCameraY = smCameraTargetY;
                    smCameraMode = 0;
                } else {
                    // Each frame covers delta over the time left, measured after this frame's time
                    // was added. With a duration of 1000, a gap of 100 and a first delta of 200,
                    // the time left is 800, so the camera moves 100 * 200 / 800 = 25.
                    smCameraX += (smCameraTargetX - smCameraX) * a_deltaTime / (smCameraMoveDuration - smCameraMoveTime);
                    smCameraY += (smCameraTargetY - smCameraY) * a_deltaTime / (smCameraMoveDuration - smCameraMoveTime);
                }
                break;
            case 2:
                smCameraX = smCameraTargetX;
                smCameraY = smCameraTargetY;
                smCameraMode = 0;
                break;
        }
    }

    private static void initMinigame()
    {
        initPlayfield();
    }

    /// <summary>
    /// Advances the state timer, which stops at smStateDuration, and runs the handler for the
    /// current state; the handlers move the game on by assigning smMinigameState.
    /// </summary>
    public static void updateMinigame(int a_deltaTime)
    {
        // smStateTimeZero is true on the first update after a handler set smStateTime to 0.
        smStateTimeZero = smStateTime == 0;
        smStateTime = Math.Min(smStateTime + a_deltaTime, smStateDuration);
        // The change event for a new state goes out on the update after the handler that chose it,
        // since the state is compared with its value from the previous update.
        if (smMinigameState != smMinigameStateOld) {
            addEvent(EVENT_STATE_CHANGE_MINIGAME, smMinigameState, smStateDuration);
        }
        smMinigameStateOld = smMinigameState;
        
        switch (smMinigameState) {
            // State 1 runs the start setup and then the new-segment setup in the same update.
            case 1:
                handleStateStart();
                handleStateNewTowerSegment();
                break;
            case 2:
                handleStateNewTowerSegment();
                break;
            case 3:
                handleStateReadyToPlay();
                break;
            case 4:
                handleStatePlay(a_deltaTime);
                break;
            case 5:
                handleStateChangePlayfield(a_deltaTime);
                break;
            case 11:
                handleStatePlayfieldCleared();
                break;
            case 8:
                handleStateTowerSegmentAccomplished();
                break;
            case 7:
                handleStatePaddleLost();
                break;
            case 9:
                handleStateGameOver();
                break;
            case 6:
                handleStateNukeExplodes();
                break;
            case 12:
                handleStateIntroMode();
                break;
        }
    }

    /// <summary>
    /// Sets up a fresh run: game mode 1 or 2 gives one power-up box and mode 3 or 4 gives two,
    /// while other modes keep the previous count. It then sets ball speed, power-ups, objects and,
    /// in ultimate mode, the time budget for the difficulty.
    /// </summary>
    private static void handleStateStart()
    {
        switch (ElneNia.sm_currentGameMode) {
            case 2:
                smNumOfPowerUpBoxes = 1;
                break;
            case 1:
                smNumOfPowerUpBoxes = 1;
                break;
	        case 3:
                smNumOfPowerUpBoxes = 2;
                break;
            case 4:
                smNumOfPowerUpBoxes = 2;
                break;
            default:
                break;
        }
        setBallSpeed();
        resetPowerUps();
        initObjects(0, false, true);
        if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2) {
            Generator.initStatistics();
        }
        smMinigameStateDeferred = 4;
        smStateDurationDeferred = 0;
        smPlayfieldScrollingState = 0;
        if (Statics.INCLUDE_ULTIMATE_MODE) {
            // smTime loses one unit per 250 ms tick in handleStatePlay, so 360 units last 90
            // seconds and 600 last 150 seconds. Several of the bonuses and penalties take the
            // numeric values of event constants.
            switch (ElneNia.sm_difficulty) {
                case 1:
                    smTime = smTimeInitial = 360;
                    smTimeExtensionForCombos = 4;
                    smTimeExtensionComboThreshold = 5;
                    smTimeExtensionForClearingLevel = EVENT_STATE_CHANGE_POWER_UP_ACTIVATED;
                    smTimeExtensionForAccomplishingTower = 120;
                    smTimePenaltyForLoosingPaddle = EVENT_STATE_CHANGE_POWER_UP_ACTIVATED;
                    smTimeExtensionForGoingUp = EVENT_STATE_CHANGE_MINIGAME;
                    break;
                case 2:
                    smTime = smTimeInitial = 480;
                    smTimeExtensionForCombos = 4;
                    smTimeExtensionComboThreshold = 5;
                    smTimeExtensionForClearingLevel = EVENT_STATE_CHANGE_POWER_UP_ACTIVATED;
                    smTimeExtensionForAccomplishingTower = 120;
                    smTimePenaltyForLoosingPaddle = EVENT_STATE_CHANGE_POWER_UP_ACTIVATED;
                    smTimeExtensionForGoingUp = EVENT_STATE_CHANGE_MINIGAME;
                    break;
                case 3:
                    smTime = smTimeInitial = 560;
                    smTimeExtensionForCombos = 4;
                    smTimeExtensionComboThreshold = 5;
                    smTimeExtensionForClearingLevel = EVENT_STATE_CHANGE_POWER_UP_ACTIVATED;
                    smTimeExtensionForAccomplishingTower = 140;
                    smTimePenaltyForLoosingPaddle = EVENT_SCREEN_SHAKE;
                    smTimeExtensionForGoingUp = EVENT_STATE_CHANGE_MINIGAME;
                    break;
                case 4:
                    smTime = smTimeInitial = 600;
                    smTimeExtensionForCombos = 4;
                    smTimeExtensionComboThreshold = 5;
                    smTimeExtensionForClearingLevel = EVENT_STATE_CHANGE_POWER_UP_ACTIVATED;
                    smTimeExtensionForAccomplishingTower = 140;
                    smTimePenaltyForLoosingPaddle = EVENT_SCREEN_SHAKE;
                    smTimeExtensionForGoingUp = EVENT_STATE_CHANGE_MINIGAME;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Prepares a tower segment, then either enters intro state 12 for 500 ms or goes straight to
    /// ready-to-play state 3.
    /// </summary>
    private static void handleStateNewTowerSegment() {
        smIsGameOver = false;
        smIsTowerSegmentAccomplished = false;
        // Each call raises the infinite tower base by one segment height, so a state-1 start also
        // adds one segment.
        ElneNia.sm_infiniteTowerBase += ElneNia.getInfiniteSegmentHeight();
        smPlayfieldReachedInTimeAttack = 0;
        smBallSpeedScaleFactorOld = 0;
        // Sets up an eased camera move to Y 0; the non-intro branch below sets the move duration
        // to 0, which makes updateCamera snap on its next step.
        smCameraTargetY = 0;
        smCameraMode = 1;
        if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode != 2) {
            initTower(ElneNia.sm_currentSegmentHeight);
        }
        if (Statics.USE_SOUND && Statics.PLAY_INGAME_MUSIC) {
            // Math.Abs keeps the modulo non-negative. It throws on int.MinValue, which nextInt()
            // returns once in 2^32 draws.
            smSelectedIngameMusic = INGAME_MUSIC_RIDS[Math.Abs(smRand.nextInt()) % INGAME_MUSIC_RIDS.Length];
            smCurrentIngameMusic = -1;
        }
        
        if (Statics.USE_INGAME_INTRO && smMinigameIntro && ElneNia.sm_currentGameMode != 2) {
            if (Statics.INCLUDE_ULTIMATE_MODE) {
                // Difficulties 1 and 2 use intro trigger index 3, and 3 and 4 use index 2; any
                // other difficulty keeps the previous index.
                switch (ElneNia.sm_difficulty) {
                    case 1:
                    case 2:
                        smMinigameIntroTriggerIndex = 3;
                        break;
                    case 3:
                    case 4:
                        smMinigameIntroTriggerIndex = 2;
                        break;
                }
            }
            setPlayfield(ElneNia.sm_currentSegmentHeight - 1);
            initObjects(0, true, true);
            // The intro starts with the camera placed at field 4 of the current layer's metadata
            // and not moving.
            smCameraY = smLayersMetadata[smSOI][4];
            smCameraMode = 0;
            smMinigameState = 12;
            smStateDuration = 500;
            smStateTime = 0;
            addEvent(EVENT_DO_RESET, 0, 0);
            addEvent(EVENT_REQUEST_REPAINT, 0, 0);
            if (ElneNia.sm_currentGameMode == 1) {
                addEvent(EVENT_DO_COLOR_FADE_UP, 500, 0);
            }
        } else {
            setPlayfield(0);
            initObjects(0, true, true);
            // Event 30 is skipped only for minigame types 2 and 3 when the revolution tower base
            // height is not zero.
            if ((smMinigameType != 2 && smMinigameType != 3) ||
                    ElneNia.sm_revolutionTowerBaseHeight == 0) {
                addEvent(30, 0, 0);
            }
            smMinigameState = 3;
            smStateDuration = smCameraMoveDuration = 0;
            smStateTime = smCameraMoveTime = 0;
        }
    }

    /// <summary>
    /// Moves into play state 4 with fresh input, the ball speed factor back at 8 and the current
    /// layer's objects rebuilt; in playfield state 2 it also adds the secondary paddle.
    /// </summary>
    private static void handleStateReadyToPlay() {
        checkAndAddAchievement(4);
        checkAndAddAchievement(16);
        checkAndAddAchievement(OBJ_EXTRA_LIFE);
        // Clearing input here keeps a key or pointer held through the transition from firing on
        // the first play frame.
        resetKeys();
        if (Statics.USE_TOUCH_SCREEN && Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
        {
            resetPointer();
        }
        // A factor of 8 means a scale of one, because the velocity formula in handleStatePlay
        // shifts the product right by 3.
        smBallSpeedScaleFactor = 8;
        smPlayfieldScrollingState = 0;
        setPlayfield(smSOI);
        initObjects(smSOI, true, false);
        smMinigameState = 4;
        smStateDuration = 0;
        if (Statics.USE_SNAKE) {
            resetSnake();
        }
        addEvent(31, 0, 0);
        if (smPlayfieldState == 2) {
            addSecondaryPaddle();
            addEvent(EVENT_SCROLLING_INDICATORS_ON, 0, 0);
        }
        // The intro screen shake happens only once, because smMinigameIntro is cleared right after
        // it.
        if (smMinigameIntro && ElneNia.sm_currentGameMode != 2) {
            addEvent(EVENT_SCREEN_SHAKE, 1000, 3);
            smMinigameIntro = false;
        }
        if (TEST_MODE_ON && smTestModeChangingToManualOverride) {
            smTestModeChangingToManualOverride = false;
            smTestModeManualOverride = true;
        }
        // Memory is collected and the game timer reset just before play begins.
        GC.Collect();
        ElneNia.resetGameTimer();
    }

    /// <summary>
    /// One play frame: power-up activation, box, paddle and tile collisions, movement, power-up
    /// updates, tile removal, the countdown, and the end of a playfield scroll.
    /// </summary>
    private static void handleStatePlay(int a_deltaTime)
    {
        if (TEST_MODE_ON)
        {
            smTestModeChangingToManualOverride = doInGameSanityChecks() || smTestModeChangingToManualOverride;
        }
        if (TEST_MODE_ON && smTestModeChangingToManualOverride)
        {
            smMinigameState = 3;
        }
        // Input only triggers power-ups while ball 0 is in neither state 17 nor state 18. When
        // triggered, POINTER_ACTION_USED is set so that a held pointer cannot fire twice.
        if (smBalls[0][1] != 18 && smBalls[0][1] != 17 &&
                (KEY_ACTION_PRESSED || KEY_ACTION_RELEASED || POINTER_ACTION && !POINTER_ACTION_USED)) {
            smPowerUpsActivated = KEY_ACTION_PRESSED || Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION && POINTER_ACTION && !POINTER_ACTION_USED;
            if (Statics.ENSURE_KEY_ACTION_PRESSED) {
                KEY_ACTION_PRESSED = false;
                KEY_ACTION_RELEASED = false;
            }
            POINTER_ACTION_USED = true;
            // Only paddle 0's flags are scanned, from lowest to highest bit; each set bit idx has
            // getNumOfPowerUpElements(idx) slots.
            for (int i = 0; i < 1; i++) {
                int idx = 0;
                int powerUpFlags = smPaddle[i][2];
                while (idx < 32) {
                    if ((powerUpFlags & 0x1) == 1) {
                        int numOfSlots = getNumOfPowerUpElements(idx);
                        for (int j = 0; j < numOfSlots; j++) {
                            if (smPowerUpsActivated && (smBlockedPowerups & (1 << idx)) == 0) {
                                addEvent(EVENT_STATE_CHANGE_POWER_UP_ACTIVATED, idx, j);
                                // For power-ups 17 and 18 only the event is posted and activation
                                // is skipped for every slot.
                                if (idx == 17 || idx == 18) {
                                    continue;
                                }
                                // If activation succeeds, the next slot is tried; if it fails, the
                                // remaining slots of this power-up are skipped. A slot that takes
                                // the activation branch is never checked for inactivation.
                                if (activatePowerUps(idx, j)) {
                                    continue;
                                }
                                break;
                            }
                            // Without an activating press, or when the power-up is masked in
                            // smBlockedPowerups, each slot is checked for inactivation instead.
                            if (inactivatePowerUps(idx, j)) {
                                addEvent(EVENT_STATE_CHANGE_POWER_UP_INACTIVATED, idx, j);
                            }
                        }
                    }
                    idx++;
                    powerUpFlags >>= 1;
                }
            }
        }
        // A box in state 1 is collected when it touches paddle 0, or paddle 1 if that paddle is
        // active; the handler always receives paddle index 0.
        for (int numBox = 0; numBox < smNumOfPowerUpBoxes; numBox++) {
            if (smBoxes[numBox][1] == 1 &&
                    (intersects(smPaddle[0], smBoxes[numBox], false, true) ||
                            smPaddle[1][1] == 1 && intersects(smPaddle[1], smBoxes[numBox], false, true))) {
                handlePaddleBoxCollision(0, numBox);
            }
        }
        // Collisions are tested before any object moves, so they are worked out from positions at
        // the start of this frame.
        for (int numBall = 0; numBall < 1; numBall++) {
            if (smBalls[numBall][1] != 0) {
                for (int numPaddle = 0; numPaddle < 2; numPaddle++) {
                    if (smPaddle[numPaddle][1] != 0 && smBalls[numBall][1] != 17 &&
                            collides(smBalls[numBall], smPaddle[numPaddle], a_deltaTime, false)) {
                        handleBallPaddle(numBall, numPaddle);
                    }
                }
            }
        }
        for (int numBall = 0; numBall < 1; numBall++)
        {
            if (smBalls[numBall][1] != 0 && smBalls[numBall][1] != 17 &&
                    collides(smBalls[numBall], null, a_deltaTime, true)) {
                handleBallTile(numBall);
            }
        }
        // Paddles, then ball 0, then every power-up box move by a_deltaTime.
        for (int numPaddle = 0; numPaddle < 2; numPaddle++) {
            update(smPaddle[numPaddle], numPaddle, a_deltaTime);
        }
        for (int numBall = 0; numBall < 1; numBall++) {
            update(smBalls[numBall], numBall, a_deltaTime);
        }
        for (int numBox = 0; numBox < smNumOfPowerUpBoxes; numBox++) {
            update(smBoxes[numBox], numBox, a_deltaTime);
        }
        // This part is skipped when the frame has already led to game over (9) or a lost paddle
        // (7).
        if (smMinigameState != 9 && smMinigameState != 7) {
            for (int numPaddle = 0; numPaddle < 1; numPaddle++) {
                int idx = 0;
                int powerUpFlags = smPaddle[numPaddle][2];
                while (idx < 32) {
                    if ((powerUpFlags & 0x1) == 1) {
                        int numOfSlots = getNumOfPowerUpElements(idx);
                        for (int j = 0; j < numOfSlots; j++) {
                            if (checkPowerUpCollisions(idx, j)) {
                                handlePowerUpCollision(idx, j);
                            }
                        }
                    }
                    idx++;
                    powerUpFlags >>= 1;
                }
            }
            for (int numPaddle = 0; numPaddle < 1; numPaddle++) {
                int idx = 0;
                int powerUpFlags = smPaddle[numPaddle][2];
                while (idx < 32) {
                    if ((powerUpFlags & 0x1) == 1) {
                        int shieldActive = getNumOfPowerUpElements(idx);
                        for (int k = 0; k < shieldActive; k++) {
                            int status = updatePowerUps(idx, k, a_deltaTime);
                            if (status != 0) {
                                addEvent(status, idx, k);
                            }
                            // powerUpFlags is a copy taken before the loop, so slots keep being
                            // visited after updatePowerUps clears the bit, and each such slot
                            // posts its own inactivation event.
                            if ((smPaddle[numPaddle][2] & (1 << idx)) == 0) {
                                addEvent(EVENT_STATE_CHANGE_POWER_UP_INACTIVATED, idx, k);
                            }
                            // Status 64 is posted as an event, like any other status that is not
                            // zero, and also starts nuke state 6 for 300 ms.
                            if (status == 64) {
                                sm_timesNuked++;
                                checkAndAddAchievement(10);
                                smMinigameState = 6;
                                smStateDuration = 300;
                                smStateTime = 0;
                            }
                        }
                    }
                    idx++;
                    powerUpFlags >>= 1;
                }
            }
            // Scans the current layer's tiles, which start at metadata field 7 and number metadata
            // field 1, and removes each live tile whose simplex state is 2.
            int tileIndex = smLayersMetadata[smSOI][7];
            for (int numTile = smLayersMetadata[smSOI][1], i = tileIndex; i < tileIndex + numTile; i++) {
                int tile = smTileVector[i];
                if (isTileSimplexAlive(tile) && getTileSimplexState(tile) == 2) {
                    handleTileRemoval(5, i, 5, false);
                }
            }
            if (ElneNia.USE_TUTORIAL) {
                if (!Statics.INCLUDE_ULTIMATE_MODE || ElneNia.sm_currentGameMode == 2) {
                    ElneNia.setTutorialTextBox(1);
                } else {
                    switch (ElneNia.sm_currentGameMode) {
                        case 1:
                            ElneNia.setTutorialTextBox(2);
                            break;
                        case 4:
                            ElneNia.setTutorialTextBox(EVENT_DESTRUCTION_PADDLE);
                            break;
                        case 3:
                            ElneNia.setTutorialTextBox(32);
                            break;
                    }
                }
            }
        }
        // Pending time changes are applied with the total kept between 0 and 999, and then cleared
        // so that they count only once.
        smTime = Math.Max(0, Math.Min(999, smTime + smTimeDelta));
        smTimeDelta = 0;
        // The countdown stops while ball 0 is in state 18.
        if (sm250msTick && smBalls[0][1] != 18) {
            smTime = Math.Max(0, smTime - 1);
            if (smMinigameType == 2) {
                if (smTime == 0) {
                    // At zero time in minigame type 2, balls and paddles are deactivated and the
                    // game goes to state 9 for 1000 ms. With USE_PADDLE_EFFECTS, paddle 0 stays
                    // active.
                    for (int numPaddle = (Statics.USE_PADDLE_EFFECTS ? 1 : 0); numPaddle < 2; numPaddle++) {
                        smPaddle[numPaddle][1] = 0;
                    }
                    for (int numBall = 0; numBall < 1; numBall++) {
                        smBalls[numBall][1] = 0;
                    }
                    addEvent(EVENT_DESTRUCTION_PADDLE, 0, 0);
                    smMinigameState = 9;
                    smStateDuration = 1000;
                    smStateTime = 0;
                    if (Statics.TIME_ATTACK_SCORE_FIX) {
                        ElneNia.addTimeAttackTime = false;
                    }
                } else {
                    // time is whole seconds and tinyTime the quarter within one, so a tinyTime of
                    // 3 fires once per second. For example, smTime 43 gives 10 and 3, which fades
                    // the indicator, shakes the screen and vibrates.
                    int time = smTime / 4;
                    int tinyTime = smTime % 4;
                    if (time == EVENT_STATE_CHANGE_MINIGAME || time == 30 || time == OBJ_STRUCTURE_SIZE || time <= 20) {
                        if (tinyTime == 3) {
                            addEvent(EVENT_DO_COLOR_FADE_TIME_INDICATOR, 250, 0);
                        }
                    }
                    if (time <= 10 && tinyTime == 3) {
                        addEvent(EVENT_SCREEN_SHAKE, 500, 4);
                        addEvent(EVENT_VIBRATE, 0, 0);
                    }
                }
            }
        }
        // When a scroll's state duration ends, the ball speed is restored, the scroll state is
        // cleared and the tutorial and counters for the new playfield type are updated.
        if (smStateDuration != 0 && smStateTime == smStateDuration && Statics.INCLUDE_ULTIMATE_MODE && smPlayfieldScrollingState != 0) {

            if (smPlayfieldScrollingState == 1 || smPlayfieldScrollingState == 2) {
                // Rescales the velocity to the restored factor without changing its direction:
                // each component becomes factor * speed * v / length, shifted right by 3. With
                // factor 8 this is speed * v / length.
                int ABS = dot(smBalls[0][6], smBalls[0][7], smBalls[0][6], smBalls[0][7]) * PHYSICS_UNIT_LENGTH;
                int sqrt2 = sqrt(ABS);
                smBallSpeedScaleFactor = smBallSpeedScaleFactorOld;
                smBalls[0][6] = smBallSpeedScaleFactor * smBallSpeed * smBalls[0][6] / sqrt2 >> 3;
                smBalls[0][7]  = smBallSpeedScaleFactor * smBallSpeed * smBalls[0][7]  / sqrt2 >> 3;
            }
            smPlayfieldScrollingState = 0;
            addEvent(EVENT_REQUEST_REPAINT, 0, 0);
            // Playfield types 1 and 2 both count as boss levels and type 3 as a bonus level, and
            // each type shows its own tutorial box.
            if (smPlayfieldType == 1) {
                ElneNia.setTutorialTextBox(12);
                sm_bossLevelsPlayed++;
            } else if (smPlayfieldType == 3) {
                ElneNia.setTutorialTextBox(30);
                sm_bonusLevelsPlayed++;
            } else if (smPlayfieldType == 2) {
                ElneNia.setTutorialTextBox(31);
                sm_bossLevelsPlayed++;
            }
            checkAndAddAchievement(6);
            checkAndAddAchievement(11);
            if (smPlayfieldState == 2) {
                addEvent(EVENT_SCROLLING_INDICATORS_ON, 0, 0);
            }
        }
    }
}
