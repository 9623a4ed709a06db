/*
 * Reads one level from a binary stream into the shared tile vector and a per-playfield metadata
 * row, checks loaded playfields and live engine state for consistency, and turns touch input into
 * pointer status codes. loadLevel writes tiles into smTileVector from a caller-given offset and
 * records the count, size and offset in smLayersMetadata[playfield]. doLevelSanityCheck reads
 * those same slots back, and doSegmentSanityCheck combines its per-playfield bonus result with the
 * minigame type. Failed level checks set smTestModeManualOverride instead of throwing. Touch input
 * flows pointerEventOccurred, handlePointer, setPointerStatus, sharing sm_pointerVars: slot 0
 * status, 1-3 current event type and position, 4, 5 and 8 previous values, 6-7 grab offset.
 */
using System;

public partial class GameEngine
{
	/// <summary>
	/// Loads the level from level file (*.dat) to memory
	/// </summary>
	/// <param name="dis">Binary file loader</param>
	/// <param name="levelIndex">Index for level file</param>
	/// <param name="playfield">Playfield (top/second/third) for current game</param>
	/// <param name="offset">Pointer the levels' data in subarray (smLayersMetadata[w][7])</param>
	/// <param name="bonus">Defines current playfield as bonus playfield</param>
	public static void loadLevel(java.io.DataInputStream dis, int levelIndex, int playfield, int offset, bool bonus)
	{
		// The only segment type the trailer loop below parses; any other type byte is rejected or
		// ignored.
		int SEGMENT_ID_SIMPLEX = 0;

		// tileIndex counts every stored tile, including those converted to type 2, while
		// numOfTiles counts only types 3-5; they end up in metadata slots 1 and 2.
		int tileIndex = 0;
		int numOfTiles = 0;
		try
		{
			// header
			dis.read();
			// One header byte is skipped, then the table of 4-byte entries is stepped over to the
			// requested level's entry, so level 3 skips 12 bytes; the int read there is the byte
			// distance skipped to reach that level's data.
			dis.skip(levelIndex << 2);
			int levelLength = dis.readInt();
			dis.skip(levelLength); // skip segments here

			// segment header
			int playfieldWidth = dis.read();
			// Width and height are single unsigned bytes (0-255), which lets both fit in one byte
			// each when packed into slot 3.
			int playfieldHeight = dis.read();

			// data
			int tile;
			int tileColor;
			int tileType;
			int originalType;
			for (int j = 0; j < playfieldHeight; j++)
			{
				for (int i = 0; i < playfieldWidth; i++)
				{
					// readByte is signed, so stored values above 127 come back negative and are
					// treated as empty cells just like 0.
					tile = dis.readByte();
					if (tile > 0)
					{
						// Each nonzero cell encodes color and type as tile - 1 = type * 3 + (color
						// - 1); tile 8 gives 7 % 3 + 1 = color 2 and 7 / 3 = type 2, while tile 16
						// gives type 5.
						tileColor = (tile - 1) % 3 + 1;
						tileType = (tile - 1) / 3;
						originalType = tileType;
						// Raw types 0-2 become 3, 3 becomes 4, 4 becomes 5 and 5 becomes 2; raw
						// type 6 or above hits continue, so the cell gets no vector entry and
						// tileIndex does not advance.
						switch (tileType)
						{ // convert tileType
							case 0:
							case 1:
							case 2:
								tileType = 3;
								numOfTiles++;
								break;
							case 3:
								tileType = 4;
								numOfTiles++;
								break;
							case 4:
								tileType = 5;
								numOfTiles++;
								break;
							case 5:
								tileType = 2;
								break;
							default:
								continue;
						}

						// Tiles are packed consecutively from offset, so playfields share
						// smTileVector only as long as callers give non-overlapping offsets with
						// room for the whole grid.
						smTileVector[offset + tileIndex] = encodeTileSimplexStatus(tileColor, tileType, originalType, 0, 0, 0, i, j);
						tileIndex++;
					}
				}
			}

			// powerups
			int numOfSegments = dis.readShort();
			int segmentType;
			// The segment count is a 16-bit big-endian short; each segment starts with its own
			// one-byte type.
			for (int i = 0; i < numOfSegments; i++)
			{
				segmentType = dis.read();
				if (segmentType == SEGMENT_ID_SIMPLEX)
				{ // load simplex segment from metadata
					// The color profile is written straight into the shared visual engine, so the
					// last simplex segment read wins.
					VisualEngine.sm_currentColorProfile = dis.read();
					sm_numOfPowerUps = dis.read();

					// load powerup options here
					int counter = 0;
					int powerupIndex;
					// All listed ids are read to keep the stream aligned, but only unlocked ones
					// are kept, packed at the front of sm_possiblePowerUps; the raw byte is used
					// directly as an index into POWERUP_AVAILABLE.
					for (int j = 0; j < sm_numOfPowerUps; j++)
					{
						powerupIndex = dis.read();

						// check if powerup is unlocked
						if (POWERUP_AVAILABLE[powerupIndex])
						{
							sm_possiblePowerUps[counter] = powerupIndex;
							counter++;
						}
					}

					// make sure there is at least one powerup
					if (counter == 0)
					{
						// When nothing listed is unlocked, powerup 10 becomes the single entry, so
						// the count below is never 0.
						sm_possiblePowerUps[counter++] = 10;
					}

					// update the new count
					sm_numOfPowerUps = counter;
				}
                else
                {
                    // With assertions off an unknown type is ignored and the loop moves on to read
                    // the next type byte.
                    if (Debugger.ASSERT_ON)
                    {
                        throw new java.io.IOException("objectType == " + segmentType + " not supported");
                    }
                }
			}

			// close dataStream
			dis.close();

			// store level metadata
			smLayersMetadata[playfield][0] = bonus ? 3 : 0;
			// Metadata is stored only after the whole stream was read; an IOException earlier
			// leaves this row untouched while already written tiles stay in the vector.
			smLayersMetadata[playfield][1] = tileIndex;
			smLayersMetadata[playfield][2] = numOfTiles;
			// Each higher playfield is shifted by the visible height minus the overlap, in physics
			// units; playfield 0 always gets 0.
			smLayersMetadata[playfield][4] = playfield * (-PLAYFIELD_H + PLAYFIELD_OVERLAPPING_HEIGHT) * PHYSICS_BLOCK_HEIGHT; // translation
			smLayersMetadata[playfield][7] = offset;
			// Width goes in bits 8-15 and height in bits 0-7; bits 16-31 stay zero with this
			// packing.
			smLayersMetadata[playfield][3] = (playfieldWidth << 8 | playfieldHeight); // tile metadata

			Debugger.verbose("tileIndex:" + tileIndex + " numOfTiles:" + numOfTiles);
		}
		catch (java.io.IOException e)
		{
		    // Read errors, including reaching the end of the stream, are swallowed here, so
		    // callers get no signal that the level is incomplete.
		    if (Debugger.EXCEPTION_ON)
			    Debugger.exceptionCaught(e, "Error in loadLevel()");
		}
	}

    private static void checkAndAddAchievement(int type)
    {
        // Only a non-negative result from the per-type check queues the event and opens tutorial
        // text box 25.
        if (ElneNia.USE_ACHIEVEMENTS && ElneNia.checkAchievementsPerType(type) >= 0)
        {
            addEvent(EVENT_ACHIEVEMENT_DONE, 0, 0); // add event
            Debugger.verbose("Added achievement event");
            ElneNia.setTutorialTextBox(25);
        }
    }

    private static void doSegmentSanityCheck(int numOfPlayfields)
    {
        bool bonusTile = false;
        for (int w = 0; w < numOfPlayfields; w++)
        {
            // The call comes before || so every playfield is still checked after a bonus tile has
            // already been found.
            bonusTile = doLevelSanityCheck(w) || bonusTile; // check if bonus is found
        }

        if (bonusTile)
        {
            // A bonus tile is rejected in minigame types 2 and 3 and required in type 1; other
            // types accept either.
            if (smMinigameType == 2 || smMinigameType == 3)
            {
                Debugger.verbose("SANITY CHECK ERROR: bonus tile in time-attack or in infinite tower mode");
                GameEngine.smTestModeManualOverride = true;
            }
        }
        else if (smMinigameType == 1)
        {
            Debugger.verbose("SANITY CHECK ERROR: bonus tile missing in ultimate mode");
            GameEngine.smTestModeManualOverride = true;
        }
    }

    private static bool doLevelSanityCheck(int playfieldIndex)
    {
        bool bonusTile = false;

        // check tiles
        int tileMetadata = smLayersMetadata[playfieldIndex][3];
        // Shifts bind tighter than &, so each line extracts one byte of slot 3; a valid area needs
        // offsets (0, 3), width GENERATION_AREA_WIDTH and height 8.
        int testLevelOffsetX = 0xFF & tileMetadata >> 24;
        int testLevelOffsetY = 0xFF & tileMetadata >> 16;
        int testLevelShrinkedLength = 0xFF & tileMetadata >> 8;
        int testLevelShrinkedHeight = 0xFF & tileMetadata;
        if (testLevelOffsetX != 0 || testLevelOffsetY != 3 || testLevelShrinkedLength != Generator.GENERATION_AREA_WIDTH || testLevelShrinkedHeight != 8)
        {
            Debugger.verbose("SANITY CHECK ERROR: tile area (" + testLevelOffsetX + "," + testLevelOffsetY + "," + testLevelShrinkedLength + "," + testLevelShrinkedHeight + ") incorrect");
            GameEngine.smTestModeManualOverride = true;
        }

        // check model
        int testLevelModelIndex = smLayersMetadata[playfieldIndex][5];
        // Slot 5 must be a usable index into Generator.smModels.
        if (testLevelModelIndex < 0 || testLevelModelIndex > Generator.smModels.Length - 1)
        {
            Debugger.verbose("SANITY CHECK ERROR: model index (" + testLevelModelIndex + ") incorrect");
            GameEngine.smTestModeManualOverride = true;
        }

        bool keyTile = false,
            stoneTile = false,
            metalTile = false,
            stickyTile = false;
        int tileOffset = smLayersMetadata[playfieldIndex][7];
        // Only this playfield's tiles are scanned: slot 1 tiles starting at the slot 7 offset
        // written by loadLevel.
        for (int i = tileOffset, length = tileOffset + smLayersMetadata[playfieldIndex][1]; i < length; i++)
        {
            int tileIndex = smTileVector[i];
            // Simplex type 1 marks the key, 6 the bonus, 4 stone, 5 metal and 2 sticky; other
            // types set no flag.
            if (getTileSimplexType(tileIndex) == 1)
            {
                keyTile = true;
            }
            else if (getTileSimplexType(tileIndex) == 6)
            {
                bonusTile = true;
            }
            else if (getTileSimplexType(tileIndex) == 4)
            {
                stoneTile = true;
            }
            else if (getTileSimplexType(tileIndex) == 5)
            {
                metalTile = true;
            }
            else if (getTileSimplexType(tileIndex) == 2)
            {
                stickyTile = true;
            }
        }

        // key tile must exist in every playfield
        if (!keyTile)
        {
            Debugger.verbose("SANITY CHECK ERROR: no key-tile");
            GameEngine.smTestModeManualOverride = true;
        }

        // certain tiletypes only allowed on certain difficulty
        if (stoneTile && ElneNia.sm_difficulty == 1)
        {
            Debugger.verbose("SANITY CHECK ERROR: stone tile in easy level");
            GameEngine.smTestModeManualOverride = true;
        }
        if (metalTile)
        {
            if (ElneNia.sm_difficulty == 1 || ElneNia.sm_difficulty == 2)
            {
                Debugger.verbose("SANITY CHECK ERROR: metal tile in easy or medium level");
                GameEngine.smTestModeManualOverride = true;
            }
        }
        if (stickyTile && ElneNia.sm_difficulty != 4)
        {
            Debugger.verbose("SANITY CHECK ERROR: stone tile in easy level");
            GameEngine.smTestModeManualOverride = true;
        }
        // Errors are reported only through the override flag; the return value just tells the
        // caller whether a bonus tile exists.
        return bonusTile;
    }

    private static bool doInGameSanityChecks()
    {
        // Each power-up bit in smPaddle[0][2] must match its visual flag in both directions; a
        // mismatch sets the result to true, and the override flag is not touched.
        bool engineStateIsInconsistent = false;

        if (GameEngine.smLives < 0)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: number of paddles is negative");
            engineStateIsInconsistent = true;
        }

        // check effects active
        int temp = GameEngine.smPaddle[0][2];
        // Bits checked are 1024, 4096, 512, 8 and 256; for example 1032 (1024 | 8) requires only
        // the unstoppable and magnet visuals on and all others off.
        if ((temp & 1024) == 0 && VisualEngine.sm_unstoppableActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: no unstoppable, but visualization is on");
            engineStateIsInconsistent = true;
        }
        else if ((temp & 1024) != 0 && !VisualEngine.sm_unstoppableActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: unstoppable, but visualization is off");
            engineStateIsInconsistent = true;
        }

        if ((temp & 4096) == 0 && VisualEngine.sm_grenadeActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: no grenade, but visualization is on");
            engineStateIsInconsistent = true;
        }
        else if ((temp & 4096) != 0 && !VisualEngine.sm_grenadeActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: grenade, but visualization is off");
            engineStateIsInconsistent = true;
        }

        if ((temp & 512) == 0 && VisualEngine.sm_ballControlActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: no ball control, but visualization is on");
            engineStateIsInconsistent = true;
        }
        else if ((temp & 512) != 0 && !VisualEngine.sm_ballControlActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: ball control, but visualization is off");
            engineStateIsInconsistent = true;
        }

        if ((temp & 8) == 0 && VisualEngine.sm_magnetActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: no magnet, but visualization is on");
            engineStateIsInconsistent = true;
        }
        else if ((temp & 8) != 0 && !VisualEngine.sm_magnetActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: magnet, but visualization is off");
            engineStateIsInconsistent = true;
        }

        if ((temp & 256) == 0 && VisualEngine.sm_freezeShotActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: no freeze shot, but visualization is on");
            engineStateIsInconsistent = true;
        }
        else if ((temp & 256) != 0 && !VisualEngine.sm_freezeShotActive)
        {
            Debugger.verbose("IN-GAME SANITY CHECK ERROR: freeze shot, but visualization is off");
            engineStateIsInconsistent = true;
        }
        return engineStateIsInconsistent;
    }

    /// <summary>
    /// Drops the sine table reference; any later read of smSinTable sees null.
    /// </summary>
    public static void releaseGameEngine() { smSinTable = null; }

    // 			Touch Screen only
    // ********************************************

    /// <summary>
    /// Method to be used to define pointer event
    /// </summary>
    /// <param name="aX">X position of last known pointer event</param>
    /// <param name="aY">Y position of last known pointer event</param>
    /// <param name="aEventType">Type of future event</param>
    public static void pointerEventOccurred(int aX, int aY, int aEventType)
    {
        if (Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
        {
            // The current event is stored before handlePointer runs and copied into slots 4, 5 and
            // 8 afterwards, so handlers can compare current with previous values.
            sm_pointerVars[1] = aEventType;
            sm_pointerVars[2] = aX;
            sm_pointerVars[3] = aY;
            if (Debugger.DEBUG) Debugger.verbose("PE: " + sm_pointerVars[2] + " " + sm_pointerVars[3] + " " + sm_pointerVars[1] + "");
            handlePointer();
            sm_pointerVars[4] = sm_pointerVars[2];
            sm_pointerVars[5] = sm_pointerVars[3];
            sm_pointerVars[8] = sm_pointerVars[1];
        }
    }

    /// <summary>
    /// Method to be used to handle pointer event
    /// </summary>
    /// <remarks>
    /// See <see cref="pointerEventOccurred">pointerEventOccurred()</see> method's invocations for info 
    /// about where the method is called from
    /// </remarks>
    public static void handlePointer()
    {
        if (Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
        {
            // Event types 0 and 2 count as pressed, anything else as released.
            if (sm_pointerVars[1] == 0 || sm_pointerVars[1] == 2)
            {
                if (Statics.ALTERNATE_TOUCH_POWERUP_USAGE)
                {
                    // In the alternate mode the first press reports a paddle click and every later
                    // press reports a screen press until a release clears pointerHold.
                    if (!pointerHold)
                    {
                        setPointerStatus(1); // paddle clicked
                        pointerHold = true;
                    }
                    else
                        setPointerStatus(3); // screen pressed
                }
                else
                {
                    if (pointerCollisionWithPaddle())
                    {
                        setPointerStatus(1); // paddle clicked
                    }
                    else
                        setPointerStatus(3); // screen pressed
                }
            }
            else
            {
                setPointerStatus(0); // no touch
                if(Statics.ALTERNATE_TOUCH_POWERUP_USAGE)
                    pointerHold = false;
            }
        }
    }

    /// <summary>
    /// Method to check collision of pointer event position with paddle's event area
    /// </summary>
    /// <returns>
    /// <ul>
    ///   <li>true - collision within event area</li>
    ///   <li>false - no collision with event area</li>
    /// </ul>
    /// </returns>
    public static bool pointerCollisionWithPaddle()
    {
        if (Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION && smPaddle != null && smPaddle[0] != null)
        {
            if (Debugger.DEBUG) Debugger.verbose("pCWP: pX0:" + sm_paddleAreaX0 + " pX1:" + sm_paddleAreaX1 + " pY0:" + sm_paddleLevelY0 + " pY1:" + sm_paddleLevelY1 + "");
            // Only the vertical band is widened by POINTER_ERROR_MARGIN on both sides; with Y0
            // 400, Y1 420 and margin 10, y from 390 to 430 passes, while x must lie within the
            // inclusive paddle range exactly.
            if (sm_pointerVars[3] < (sm_paddleLevelY0 - POINTER_ERROR_MARGIN) || sm_pointerVars[3] > (sm_paddleLevelY1 + POINTER_ERROR_MARGIN))
            { // level is outside paddle hit box
                return false;
            }
            else
            {
                if (sm_pointerVars[2] >= sm_paddleAreaX0 && sm_pointerVars[2] <= sm_paddleAreaX1)
                    return true;
                else return false;
            }
        }
        // Also false when touch support is off or the paddle arrays are not set up.
        return false;
    }

    /// <summary>
    /// Method to be used to reset pointer event's values
    /// </summary>
    public static void resetPointer()
    {
        if (Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
        {
            // Only the flags and status slot 0 are cleared; positions and previous values in slots
            // 1-8 stay as they are.
            POINTER_LEFT = false;
            POINTER_RIGHT = false;
            POINTER_ACTION = false;
            POINTER_ACTION_USED = false;

            sm_pointerVars[0] = 0; // no touch
        }
    }

    /// <summary>
    /// Method to define status of pointer event
    /// </summary>
    /// <param name="a_event">Type of event</param>
    /// <remarks>
    /// <ul>
    ///   <li>0 - no touch</li>
    ///   <li>1 - paddle clicked</li>
    ///   <li>2 - paddle dragged</li>
    ///   <li>3 - screen pressed</li>
    /// </ul>
    /// </remarks>
    public static void setPointerStatus(int a_event)
    {
        // The switch only builds a log label and does not affect the status set below.
        if (Debugger.DEBUG)
        {
            string debugString = "";
            switch (a_event)
            {
                case 0:
                    debugString = "no touch";
                    break;
                case 3:
                    debugString = "screen pressed";
                    break;
                case 1:
                    debugString = "paddle clicked";
                    break;
                case 2:
                    debugString = "paddle dragged";
                    break;
                default:
                    debugString = "undefined status";
                    break;
            } Debugger.verbose("sPS: " + debugString);
        }
        
        // PointerVars 
        if (sm_pointerVars[0]!=a_event)
        {
            if (a_event == 1)
            {
                // The grab offset is the pointer position minus the paddle's world position
                // converted to screen coordinates.
                sm_pointerVars[6] = sm_pointerVars[2] - worldToScreenX(smPaddle[0][4]);
                sm_pointerVars[7] = sm_pointerVars[3] - worldToScreenY(smPaddle[0][5]);
            }
            // resetPointer clears slot 0 itself, so the new status must be written after it.
            resetPointer();
            sm_pointerVars[0] = a_event;

        }
    }
}
