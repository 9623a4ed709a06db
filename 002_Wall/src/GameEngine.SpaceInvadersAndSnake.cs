public partial class GameEngine {
    // BEGIN SPACE INVADERS MODE

    private static int initSpaceInvadersPlayfield(int a_playfieldIndex) {
        // updateSpaceInvaders reloads smSpaceInvadersTimer from this value after every step, so 3
        // means one step every third 250 ms tick (every 750 ms). When the angry countdown runs out
        // it drops to 1, which gives one step per tick.
        GameEngine.smSpaceInvadersSpeed = 3; // The lower the value, the faster each tile moves (in unit of moves).
        GameEngine.smSpaceInvadersState = 0; // Moving right.
        // These zeroes are replaced further down by the formation's smallest tile coordinates once
        // the level has been loaded.
        GameEngine.smSpaceInvadersX = 0;
        GameEngine.smSpaceInvadersY = 0;

        // r is 0, 1 or 2 and is passed to loadLevel as the level index, so each start picks one of
        // three layouts from the same resource at random.
        int r = java.lang.Math.abs(GameEngine.smRand.nextInt()) % 3;
        GameEngine.loadLevel(Toolkit.getResourceStream(65539), r, a_playfieldIndex, 0, false);

        // Compute the tileChance and the moveChance (here).
        int tileChance = 0;
        int moveChance = 0;
        // If the difficulty matches no case, both chances stay 0 and the border and angry fields
        // keep whatever values they held before.
        switch (ElneNia.sm_difficulty) {
        	case ElneNia.GAME_DIFFICULTY_EASY :
        		tileChance = 0; // No bombs, 100% normal tiles.
                moveChance = 0; // No motherships.
                GameEngine.smSpaceInvadersBottomBorderY = 7; // The farthest you can get to the bottom border.
                // 360 ticks of 250 ms is 90 seconds on easy, while the expert value of 20 gives
                // only 5 seconds before the formation speeds up.
                GameEngine.smSpaceInvadersAngryTimeLimit = 360; // Time (in 250 ms ticks) until it moves faster.
            	break;
            	
        	case ElneNia.GAME_DIFFICULTY_MEDIUM :
        		tileChance = 50; // 50% bombs, 50% normal tiles.
                moveChance = 0; // No motherships.
                GameEngine.smSpaceInvadersBottomBorderY = 6; // The farthest you can get to the bottom border.
                GameEngine.smSpaceInvadersAngryTimeLimit = 120; // Time (in 250 ms ticks) until it moves faster.
            	break;
            	
        	case ElneNia.GAME_DIFFICULTY_HARD :
        		tileChance = 30; // 30% bombs.
                moveChance = 30; // 30% motherships.
                GameEngine.smSpaceInvadersBottomBorderY = 5; // The farthest you can get to the bottom border.
                GameEngine.smSpaceInvadersAngryTimeLimit = 60; // Time (in 250 ms ticks) until it moves faster.
            	break;
            	
        	case ElneNia.GAME_DIFFICULTY_EXPERT :
        		tileChance = 50; // 50% bombs.
                moveChance = 50; // 50% motherships.
                GameEngine.smSpaceInvadersBottomBorderY = 4; // The farthest you can get to the bottom border.
                GameEngine.smSpaceInvadersAngryTimeLimit = 20; // Time (in 250 ms ticks) until it moves faster.
            	break;
        }

        int i;
        // loadLevel fills this layer's metadata, and the tile count read from it bounds the loops
        // here and in updateSpaceInvaders.
        GameEngine.smNumOfSpaceInvadersTiles = GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_TOT_NUM_OF_TILES_OFFSET];
        // Seeding the minimums with the playfield size lets any tile coordinate pull them down in
        // the loop below.
        GameEngine.smSpaceInvadersX = GameEngine.PLAYFIELD_W;
        GameEngine.smSpaceInvadersY = GameEngine.PLAYFIELD_H;

        // Compute smSpaceInvadersX, smSpaceInvadersY (border) using the tile coordinates directives.
        int maxX = 0;
        int maxY = 0;
        // This builds the bounding rectangle of the formation, treating each tile as two units
        // wide and tall from its stored position. Example: tiles at x 3 and x 9 give
        // smSpaceInvadersX 3, maxX 11 and width 8. With zero tiles the minimums stay at the
        // playfield size and the maximums at 0.
        for (i = 0; i < GameEngine.smNumOfSpaceInvadersTiles; i ++) {
            GameEngine.smSpaceInvadersX = java.lang.Math.min(smSpaceInvadersX, GameEngine.getTileSimplexXPos(GameEngine.smTileVector[i]));
            GameEngine.smSpaceInvadersY = java.lang.Math.min(smSpaceInvadersY, GameEngine.getTileSimplexYPos(GameEngine.smTileVector[i]));

            maxX = java.lang.Math.max(GameEngine.getTileSimplexXPos(GameEngine.smTileVector[i]) + 2, maxX);
            maxY = java.lang.Math.max(GameEngine.getTileSimplexYPos(GameEngine.smTileVector[i]) + 2, maxY);
        }

        GameEngine.smSpaceInvadersRectHeight = maxY - GameEngine.smSpaceInvadersY;
        GameEngine.smSpaceInvadersRectWidth = maxX - GameEngine.smSpaceInvadersX;

        // Replicating some initializations from initClassicModePlayfield.

        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_ID_OFFSET] = GameEngine.PLAYFIELD_TYPE_SPACE_INVADERS;

        // Each playfield index is stacked upward by the playfield height minus the overlap,
        // converted to physics units. Index 0 sits at 0, and higher indices get increasingly
        // negative Y.
        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_Y_OFFSET] = a_playfieldIndex * (-GameEngine.PLAYFIELD_H + GameEngine.PLAYFIELD_OVERLAPPING_HEIGHT) * GameEngine.PHYSICS_BLOCK_HEIGHT;

        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_MODEL_INDEX_OFFSET] = 0;
        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_DIFFICULTY_OFFSET] = 0;
        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_TILE_VEC_POS_OFFSET] = 0;

        // Width goes in the high byte and height in the low byte, so a 10 by 20 area packs to
        // 0x0A14. Each value must stay below 256 to fit.
        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_TILE_AREA_OFFSET] = GameEngine.PLAYFIELD_W << 8 | GameEngine.PLAYFIELD_H;

        // Each tile gets a type from one 0 to 99 roll compared against the cumulative thresholds
        // chosen above.
        for (i = 0; i < GameEngine.smNumOfSpaceInvadersTiles; i ++) {
            int tileType = 12; // Simple invader.
            int chance = java.lang.Math.abs(GameEngine.smRand.nextInt()) % 100;
            // Example on hard, where both values are 30: rolls 0 to 29 give a bomb, 30 to 59 a
            // mothership, and 60 to 99 a simple invader. On easy both thresholds are 0, so
            // non-negative rolls give simple invaders.
            if (chance < tileChance) {
                tileType = 13; // Bomb.
            } else if (chance < (tileChance + moveChance)) {
                tileType = 14; // Mothership.
            }

            // The counters 0, 1 and 3 for types 12, 13 and 14 match the mapping that
            // encodeTileSimplexStatus derives from the same types.
            int moveCounterValue = 0;
            if (tileType == 13) {
                moveCounterValue = 1;
            } else if (tileType == 14) {
                moveCounterValue = 3;
            }

            // Each setter clears its own field with the negated mask and ORs in the masked value.
            // The two writes only touch the type and counter fields of the packed word.
            GameEngine.smTileVector[i] = GameEngine.setTileSimplexType(GameEngine.smTileVector[i], tileType);
            GameEngine.smTileVector[i] = GameEngine.setTileSimplexCounter(GameEngine.smTileVector[i], moveCounterValue);
        }

        // The caller receives the number of tiles that the loaded level placed on this playfield.
        return GameEngine.smNumOfSpaceInvadersTiles;
    }

    /// <summary>
    /// The method runs only on 250 ms ticks. It advances the angry countdown, and when the step
    /// timer reaches 0 it moves every live tile by one unit. The path is a zigzag: right to the
    /// border, down one row, left to the border, down again. Once the bottom limit is reached the
    /// formation climbs back to the top border and then resumes moving right.
    /// </summary>
    private static void updateSpaceInvaders(int a_deltaTime) {
        if (!GameEngine.sm250msTick) {
            return;
        }

        // This counter goes up on every 250 ms tick, not only on ticks where the formation steps.
        GameEngine.smSpaceInvadersMoveCount ++;

        // The countdown is clamped at 0. Once it reaches 0 the speed is forced to 1 on every later
        // tick.
        GameEngine.smSpaceInvadersAngryTimeLimit = java.lang.Math.max(GameEngine.smSpaceInvadersAngryTimeLimit - 1, 0);
        if (GameEngine.smSpaceInvadersAngryTimeLimit == 0) {
            GameEngine.smSpaceInvadersSpeed = 1;
        }

        // The timer counts ticks until the next step. When it reaches 0 the formation moves, and
        // the timer is reloaded from smSpaceInvadersSpeed further down.
        GameEngine.smSpaceInvadersTimer = java.lang.Math.max(GameEngine.smSpaceInvadersTimer - 1, 0);
        if (GameEngine.smSpaceInvadersTimer == 0) {
            int dX = 0;
            int dY = 0;
            int i;

            switch (GameEngine.smSpaceInvadersState) {
                case 0 : // Moving right.
                    // This compares the rectangle's right edge with the right border. When that
                    // border is reached, the state flips to left, and the formation steps down if
                    // its bottom edge is still above PLAYFIELD_H minus the bottom border.
                    // Otherwise it starts left at once.
                    if (smSpaceInvadersX + smSpaceInvadersRectWidth < PLAYFIELD_W - smSpaceInvadersBorderX) {
                        dX = 1;
                    } else {
                        smSpaceInvadersState = 1;
                        if (smSpaceInvadersY + smSpaceInvadersRectHeight < (PLAYFIELD_H - smSpaceInvadersBottomBorderY)) {
                            dY = 1;
                        } else {
                            dX = -1;
                        }
                    }
                    break;
                case 1 : // Moving left.
                    // At the left border the formation steps down again if there is room. If it
                    // has reached the bottom limit, it switches to state 3 and climbs one unit
                    // instead.
                    if (smSpaceInvadersX > smSpaceInvadersBorderX) {
                        dX = -1;
                    } else {
                        if (smSpaceInvadersY + smSpaceInvadersRectHeight >= (PLAYFIELD_H - smSpaceInvadersBottomBorderY)) {
                            smSpaceInvadersState = 3;
                            dY = -1;
                        } else {
                            smSpaceInvadersState = 0;
                            dY = 1;
                        }
                    }
                    break;
                case 3 : // Moving up.
                    // The formation climbs one unit per step until its top reaches
                    // smSpaceInvadersTopBorderY, then turns right again.
                    if (smSpaceInvadersY > smSpaceInvadersTopBorderY) {
                        dY = -1;
                    } else {
                        smSpaceInvadersState = 0;
                        dX = 1;
                    }
                    break;
            }

            // The rectangle origin moves by the same delta as the tiles, so the border tests track
            // the tiles. The rectangle's size is fixed at init, so dead tiles still count toward
            // the edges.
            smSpaceInvadersX += dX;
            smSpaceInvadersY += dY;

            smSpaceInvadersTimer = smSpaceInvadersSpeed;
            for (i = 0; i < smNumOfSpaceInvadersTiles; i ++) {
                // Dead tiles keep their old coordinates and are not shifted.
                if (!isTileSimplexAlive(smTileVector[i])) {
                    continue;
                }
                int tileNewX = getTileSimplexXPos(smTileVector[i]) + dX;
                int tileNewY = getTileSimplexYPos(smTileVector[i]) + dY;

                smTileVector[i] = setTileSimplexXPos(smTileVector[i], tileNewX);
                smTileVector[i] = setTileSimplexYPos(smTileVector[i], tileNewY);
            }

            // Collision setup runs only on ticks where the formation stepped, after all tile
            // positions have changed.
            initCollisionMaps(smSOI);
        }
    }

    // END SPACE INVADERS MODE

    // BEGIN SNAKE MODE

    private static int initSnakePlayfield(int a_playfieldIndex) {
        // With speed 2 and the timer starting at 2, the head first moves on the second 250 ms tick
        // and then every half second.
        GameEngine.smSnakeSpeed = 2;
        GameEngine.smSnakeTimer = GameEngine.smSnakeSpeed;
        // Zero means the snake is not paused. stopSnake raises this value and updateSnake blocks
        // movement until it counts back down.
        GameEngine.smSnakeStopTimeLimit = 0;
        GameEngine.smSnakeTailIndex = 0; // Points to the last dead tile. When > 0, represents how many tiles are dead.

        // The size 3 is stored in each tile's size field. The block width of 2 is both the step
        // the head takes per move and the spacing between segments in the initial layout.
        GameEngine.smSnakeTileSize = 3;
        GameEngine.smSnakeBlockWidth = 2; // smSnakeTileSize - 1.

        // Easy parameters are used whenever ultimate mode is excluded or the mode is classic,
        // whatever the difficulty. An unmatched difficulty leaves all of these fields at their
        // previous values.
        if ( !Statics.INCLUDE_ULTIMATE_MODE || ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_CLASSIC || ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_EASY ){
            // The two probabilities are cumulative 0 to 99 thresholds used in getNextSnakeDir. The
            // attack fields shape the attack waypoints. 360 angry ticks is 90 seconds.
            GameEngine.smNumOfSnakeTiles = 10;
            GameEngine.smBehaviourProbabilityPredefined = 30;
            GameEngine.smBehaviourProbabilityAttack = 10;
            GameEngine.smSnakeVerticalAttackDepth = 7;
            GameEngine.smSnakeVerticalAttackBorder = 3;
            GameEngine.smSnakeHorizontalAttackTopLimit = 4;
            GameEngine.smSnakeHorizontalAttackBottomLimit = 6;
            GameEngine.smSnakeAngryTimeLimit = 360;
        }
        else if ( ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_MEDIUM ){
            GameEngine.smNumOfSnakeTiles = 14;
            GameEngine.smBehaviourProbabilityPredefined = 20;
            GameEngine.smBehaviourProbabilityAttack = 20;
            GameEngine.smSnakeVerticalAttackDepth = 8;
            GameEngine.smSnakeVerticalAttackBorder = 3;
            GameEngine.smSnakeHorizontalAttackTopLimit = 5;
            GameEngine.smSnakeHorizontalAttackBottomLimit = 7;
            GameEngine.smSnakeAngryTimeLimit = 240;
        }
        else if ( ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_HARD ){
            GameEngine.smNumOfSnakeTiles = 18;
            GameEngine.smBehaviourProbabilityPredefined = 20;
            GameEngine.smBehaviourProbabilityAttack = 50;
            GameEngine.smSnakeVerticalAttackDepth = 9;
            GameEngine.smSnakeVerticalAttackBorder = 3;
            GameEngine.smSnakeHorizontalAttackTopLimit = 6;
            GameEngine.smSnakeHorizontalAttackBottomLimit = 8;
            GameEngine.smSnakeAngryTimeLimit = 200;
        }
        else if ( ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_EXPERT ){
            GameEngine.smNumOfSnakeTiles = 20;
            GameEngine.smBehaviourProbabilityPredefined = 20;
            GameEngine.smBehaviourProbabilityAttack = 60;
            GameEngine.smSnakeVerticalAttackDepth = 10;
            GameEngine.smSnakeVerticalAttackBorder = 3;
            GameEngine.smSnakeHorizontalAttackTopLimit = 6;
            GameEngine.smSnakeHorizontalAttackBottomLimit = 9;
            GameEngine.smSnakeAngryTimeLimit = 160;
        }
        // This caps the segment count at 20, the largest value set above. It also covers the case
        // where no branch ran and an older, larger value remains.
        GameEngine.smNumOfSnakeTiles = java.lang.Math.min(GameEngine.smNumOfSnakeTiles, 20);

        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_ID_OFFSET] = GameEngine.PLAYFIELD_TYPE_SNAKE;
        // The snake uses every tile of the layer, so the visible and total counts are the same.
        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_NUM_OF_TILES_OFFSET] = GameEngine.smNumOfSnakeTiles;
        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_TOT_NUM_OF_TILES_OFFSET] = GameEngine.smNumOfSnakeTiles;

        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_Y_OFFSET] = a_playfieldIndex * (-GameEngine.PLAYFIELD_H + GameEngine.PLAYFIELD_OVERLAPPING_HEIGHT) * GameEngine.PHYSICS_BLOCK_HEIGHT;

        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_MODEL_INDEX_OFFSET] = 0;
        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_DIFFICULTY_OFFSET] = 0;
        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_TILE_VEC_POS_OFFSET] = 0;

        GameEngine.smLayersMetadata[a_playfieldIndex][GameEngine.LAYER_TILE_AREA_OFFSET] = GameEngine.PLAYFIELD_W << 8 | GameEngine.PLAYFIELD_H;

        // Segments are laid out in rows that alternate direction, starting at x 0 and y 4, which
        // is twice the block width. Each segment is 2 units from the previous one.
        int rowType = 0;
        int headX = 0;
        int headY = GameEngine.smSnakeBlockWidth * 2;

        for (int i = 0; i < GameEngine.smNumOfSnakeTiles; i++) {
            // Element kind: 0 == head (last list element), 1 == tail (first list element), 2 == body.
            int headType = i == 0 ? 1 : (i == GameEngine.smNumOfSnakeTiles - 1) ? 0 : 2;
            // Non-head elements link to index i + 1, forming a chain from element 0 (tail) to the
            // last element (head). The head's next is 0, but updateSnake stops at the head through
            // isSnakeHead rather than through the link.
            int value = headType != 0 ? i + 1 : 0;

            // Body and tail elements start with control direction 0 and their element position
            // equal to the tile position.
            int nextDirection = GameEngine.setSnakeItem(headType, 0, headX, headY);

            int tileType = 11; // Body tile.
            int colorProfile = 0;

            if (i == GameEngine.smNumOfSnakeTiles - 1) {
                // The head starts with direction 3 (right), and its element position is offset by
                // the block width on both axes. updateSnake subtracts the block width when turning
                // element positions into tile positions, so the head tile lands on headX, headY.
                nextDirection = GameEngine.setSnakeItem(headType, 3, headX + GameEngine.smSnakeBlockWidth, headY + GameEngine.smSnakeBlockWidth);

                // Type 10 is the same image getNextSnakeDir assigns for direction 3, matching the
                // head's starting direction.
                tileType = 10; // Head tile.
                colorProfile = 1;
            }

            // Item i points list element i at tile i, next is the link computed above, and arg0
            // holds the packed kind, direction and position.
            GameEngine.smSnakeList[i] = GameEngine.listItem(i, value, nextDirection);
            // Time, state and counter start at 0. encodeTileSimplexStatus ignores the counter
            // argument and derives it from the type, and types 10 and 11 give 0.
            GameEngine.smTileVector[i] = GameEngine.encodeTileSimplexStatus(GameEngine.smSnakeTileSize, tileType, colorProfile, 0, 0, 0, headX, headY);

           // Compute next tile virtual position (1 tile == 2 unit of blocks).
            if (i < GameEngine.smNumOfSnakeTiles - 1) {
                // Example with a width of 10: x runs 0, 2, 4, 6, 8. The next step gives 10, which
                // is out of bounds, so y grows by 2, x returns to 8, and the following row runs
                // leftward 6, 4 and so on.
                if (rowType % 2 == 0) {
                    // Even cases (row == 0 or 2), go from left to right.
                    headX += GameEngine.smSnakeBlockWidth;

                    // If the tile will now be out of bounds, then go down one row.
                    if (headX >= GameEngine.PLAYFIELD_W) {
                        // When a row turns, the next segment is placed directly below the last one
                        // rather than in a new column.
                        rowType ++;
                        headY += GameEngine.smSnakeBlockWidth;
                        headX -= GameEngine.smSnakeBlockWidth;
                    }
                } else {
                    // Odd cases (row == 1 or 3), go from right to left.
                    headX -= GameEngine.smSnakeBlockWidth;

                    // If the tile will now be out of bounds, then go down one row.
                    if (headX < 0) {
                        rowType ++;
                        headY += GameEngine.smSnakeBlockWidth;
                        headX += GameEngine.smSnakeBlockWidth;
                    }
                }
            }
        }

        // Initialize "GameEngine.smSnakeState"-related variables.
        GameEngine.smSnakeState = 0;
        // After the loop headX and headY hold the head tile's position, while the head element
        // sits 2 units right and below it. The first waypoint is therefore 2 away on each axis and
        // not yet reached, and the first call to getNextSnakeDir turns the head from right to up.
        GameEngine.smCurrentWayPoint = 0;
        GameEngine.smNumberOfWayPoints = 1;
        GameEngine.smSnakeWayPoints[0] = GameEngine.setWayPoint(headX, headY);

        return GameEngine.smNumOfSnakeTiles;
    }

    /// <summary>
    /// On every 250 ms tick this updates the angry, stop and move countdowns. When the snake is not
    /// stopped and the move timer is 0, every segment moves into its successor's old position and
    /// the head steps toward the current waypoint. Every tick it then maps list elements to tile
    /// positions and visibility.
    /// </summary>
    private static void updateSnake(int a_deltaTime) {
        if (!GameEngine.sm250msTick) {
            return;
        }

        // Once the angry countdown reaches 0, the speed of 1 makes the snake move on every tick.
        GameEngine.smSnakeAngryTimeLimit = java.lang.Math.max(GameEngine.smSnakeAngryTimeLimit - 1, 0);
        if (GameEngine.smSnakeAngryTimeLimit == 0) {
            GameEngine.smSnakeSpeed = 1;
        }

        // Timer logic:
        GameEngine.smSnakeStopTimeLimit = java.lang.Math.max(GameEngine.smSnakeStopTimeLimit - 1, 0);
        // Both countdowns decrease on every tick, so a move timer that expires during a stop is
        // already 0 when the stop ends.
        GameEngine.smSnakeTimer = java.lang.Math.max(GameEngine.smSnakeTimer - 1, 0);

        // The snake visual/physics representation does not move continously, it will do it every "x" units of time.
        // smSnakeTimer is set to GameEngine.smSnakeSpeed once it reaches 0.
        if (GameEngine.smSnakeStopTimeLimit == 0 && GameEngine.smSnakeTimer == 0) {
            // The walk starts at smSnakeTailIndex and follows the next links toward the head. Each
            // element copies the position its successor holds before that successor is updated
            // later in the walk. Walking in the opposite order would copy already-moved positions
            // and collapse the body.
            int headTileIndex = GameEngine.smSnakeTailIndex;
            int nextHeadTileIndex = GameEngine.getNext(GameEngine.smSnakeList[headTileIndex]);

            int currentDirInfo = GameEngine.getArg0(GameEngine.smSnakeList[headTileIndex]);
            int nextDirInfo = GameEngine.getArg0(GameEngine.smSnakeList[nextHeadTileIndex]);

            // Move snake.
            // Traveling from tail to head, set its next (as in .getNext) X/Y position to the current (also as in .getNext) X/Y position, guaranteeing that the snake will stay as one entity.
            while (!GameEngine.isSnakeHead(currentDirInfo)) {
                int headX = GameEngine.getSnakeElementXPos(nextDirInfo);
                int headY = GameEngine.getSnakeElementYPos(nextDirInfo);

                // currentDirInfo is reassigned inside the call so that the Y write builds on the X
                // write. Only the position fields change, and kind and direction stay in place.
                GameEngine.smSnakeList[headTileIndex] = GameEngine.setArg0(GameEngine.smSnakeList[headTileIndex], currentDirInfo = GameEngine.setSnakeElementXPos(currentDirInfo, headX));
                GameEngine.smSnakeList[headTileIndex] = GameEngine.setArg0(GameEngine.smSnakeList[headTileIndex], currentDirInfo = GameEngine.setSnakeElementYPos(currentDirInfo, headY));

                headTileIndex = nextHeadTileIndex;
                nextHeadTileIndex = GameEngine.getNext(GameEngine.smSnakeList[nextHeadTileIndex]);

                currentDirInfo = GameEngine.getArg0(GameEngine.smSnakeList[headTileIndex]);
                nextDirInfo = GameEngine.getArg0(GameEngine.smSnakeList[nextHeadTileIndex]);
            }

            // When head is reached, move it and its control info towards the common direction.
            currentDirInfo = GameEngine.getArg0(GameEngine.smSnakeList[headTileIndex]);

            int snakeHeadX = GameEngine.getSnakeElementXPos(currentDirInfo);
            int snakeHeadY = GameEngine.getSnakeElementYPos(currentDirInfo);

            // Compute the head direction.
            int nextDir = GameEngine.getNextSnakeDir(GameEngine.getSnakeElementCtrl(currentDirInfo), snakeHeadX, snakeHeadY);

            int headDeltaX = 0;
            int headDeltaY = 0;
            // Directions follow the table above getNextSnakeDir: 0 up, 1 down, 2 left, 3 right.
            // Each step covers one block width of 2 units, and any other value leaves the head in
            // place.
            if (nextDir == 2) { // Left.
                headDeltaX = -GameEngine.smSnakeBlockWidth;
            } else if (nextDir == 3) { // Right.
                headDeltaX = GameEngine.smSnakeBlockWidth;
            } else if (nextDir == 0) { // Up.
                headDeltaY = -GameEngine.smSnakeBlockWidth;
            } else if (nextDir == 1) { // Down.
                headDeltaY = GameEngine.smSnakeBlockWidth;
            }

            // The new direction is stored in the head's control field so the next call to
            // getNextSnakeDir compares distances against it.
            GameEngine.smSnakeList[headTileIndex] = GameEngine.setArg0(GameEngine.smSnakeList[headTileIndex], currentDirInfo = GameEngine.setSnakeElementCtrl(currentDirInfo, nextDir));
            GameEngine.smSnakeList[headTileIndex] = GameEngine.setArg0(GameEngine.smSnakeList[headTileIndex], currentDirInfo = GameEngine.setSnakeElementXPos(currentDirInfo, snakeHeadX + headDeltaX));
            GameEngine.smSnakeList[headTileIndex] = GameEngine.setArg0(GameEngine.smSnakeList[headTileIndex], currentDirInfo = GameEngine.setSnakeElementYPos(currentDirInfo, snakeHeadY + headDeltaY));

            // SPEED.
            GameEngine.smSnakeTimer = GameEngine.smSnakeSpeed;
        }

        // Traveling through all list elements, computing each tile's X/Y position from the element position.
        // Also, killing tiles outside borders.
        int i = 0;
        int listElementInfo = 0;
        int listElementIndex = 0;

        // This mapping runs on every tick, including ticks where nothing moved.
        while (i < GameEngine.smNumOfSnakeTiles) {
            // Tile coordinates are the element coordinates minus the block width. A head element
            // at 10, 6 puts its tile at 8, 4, and an element at x 0 gives tile x -2, which the
            // bounds test below rejects.
            int headX = GameEngine.getSnakeElementXPos(GameEngine.getArg0(GameEngine.smSnakeList[i])) - GameEngine.smSnakeBlockWidth;
            int headY = GameEngine.getSnakeElementYPos(GameEngine.getArg0(GameEngine.smSnakeList[i])) - GameEngine.smSnakeBlockWidth;

            listElementInfo = GameEngine.smSnakeList[i];
            // The item field takes the list element to its tile. Init set item i for element i.
            listElementIndex = GameEngine.getItem(listElementInfo);

            // Checks if Bricks are in bounds, when not, killTileSimplex kills them.
            if (i > GameEngine.smSnakeTailIndex && headX >= 0 && headX < GameEngine.PLAYFIELD_W && headY >= 0 && headY < GameEngine.PLAYFIELD_H) {
                // setTileSimplexAlive clears the kill flag of a tile that is coming back into
                // view.
                if (!GameEngine.isTileSimplexAlive(GameEngine.smTileVector[listElementIndex])) {
                    GameEngine.smTileVector[listElementIndex] = GameEngine.setTileSimplexAlive(GameEngine.smTileVector[listElementIndex]);
                }

                GameEngine.smTileVector[listElementIndex] = GameEngine.setTileSimplexXPos(GameEngine.smTileVector[listElementIndex], headX);
                GameEngine.smTileVector[listElementIndex] = GameEngine.setTileSimplexYPos(GameEngine.smTileVector[listElementIndex], headY);
            } else {
                GameEngine.smTileVector[listElementIndex] = GameEngine.killTileSimplex(GameEngine.smTileVector[listElementIndex]);
            }

            i ++;
        }

        // Collision setup is called on every tick after the tile positions have been written.
        GameEngine.initCollisionMaps(GameEngine.smSOI);
    }

    /*
        Direction Information
        currentDir = 0: UP, 1: DOWN, 2: LEFT, 3: RIGHT.

        Snake state 0 (default): generates a waypoint in a random fashion inside borders.
        Snake state 1 (predefined move): generates a series of waypoints based on GameEngine.SNAKE_PREDEFINED_MOVES.
        Snake state 2 (attack move): generates a series of waypoints leading to an attack.
    */
    private static int getNextSnakeDir(int currentDir, int headX, int headY) {
        // The waypoint counts as reached when the head is less than one block width (2 units) away
        // on both axes. Example: a head at 8, 6 and a waypoint at 9, 7 give distances of 1 and 1,
        // so the waypoint is reached.
        int destinationX = GameEngine.getWayPointX(GameEngine.smSnakeWayPoints[GameEngine.smCurrentWayPoint]);
        int destinationY = GameEngine.getWayPointY(GameEngine.smSnakeWayPoints[GameEngine.smCurrentWayPoint]);

        int tempDistX = destinationX - headX;
        int tempDistY = destinationY - headY;

        if (java.lang.Math.abs(tempDistX) < GameEngine.smSnakeBlockWidth && java.lang.Math.abs(tempDistY) < GameEngine.smSnakeBlockWidth) {
            // Moving past the last waypoint triggers a new behaviour roll and a fresh waypoint
            // set.
            GameEngine.smCurrentWayPoint ++;

            // New set of waypoints.
            if (GameEngine.smCurrentWayPoint >= GameEngine.smNumberOfWayPoints) {
                // Chance range: 0-99.
                int chancePercentage = java.lang.Math.abs(GameEngine.smRand.nextInt()) % 100;

                // Set snake state.
                if (chancePercentage < GameEngine.smBehaviourProbabilityPredefined) {
                    // Example on medium, where both thresholds are 20: rolls 0 to 19 choose a
                    // predefined move, 20 to 39 may choose an attack, and the rest choose a random
                    // waypoint.
                    GameEngine.smSnakeState = 1;
                }else if (chancePercentage - GameEngine.smBehaviourProbabilityPredefined < GameEngine.smBehaviourProbabilityAttack && ((GameEngine.smNumOfSnakeTiles - smSnakeTailIndex) > 8) && !GameEngine.smMinigameIntro) {
                    GameEngine.smSnakeState = 2;
                } else {
                    GameEngine.smSnakeState = 0;
                }

                switch (GameEngine.smSnakeState) {
                    case 0 :
                        // A random waypoint has x from 2 to PLAYFIELD_W + 1 and y from 2 to 11.
                        int newX = GameEngine.smSnakeBlockWidth + java.lang.Math.abs(GameEngine.smRand.nextInt()) % GameEngine.PLAYFIELD_W;
                        int newY = GameEngine.smSnakeBlockWidth + java.lang.Math.abs(GameEngine.smRand.nextInt()) % 10;

                        GameEngine.smSnakeWayPoints[0] = GameEngine.setWayPoint(newX, newY);
                        GameEngine.smNumberOfWayPoints = 1;

                        break;
                    case 1 :
                        // Entry 0 of a move gives the base offset, entry 1 the range of the random
                        // offset, and entries from 2 onward give waypoints relative to the
                        // resulting origin.
                        int moveIndex = java.lang.Math.abs(GameEngine.smRand.nextInt()) % GameEngine.SNAKE_PREDEFINED_MOVES.Length;

                        int fromX = GameEngine.getWayPointX(GameEngine.SNAKE_PREDEFINED_MOVES[moveIndex][0]);
                        int fromY = GameEngine.getWayPointY(GameEngine.SNAKE_PREDEFINED_MOVES[moveIndex][0]);

                        int toX = GameEngine.getWayPointX(GameEngine.SNAKE_PREDEFINED_MOVES[moveIndex][1]);
                        int toY = GameEngine.getWayPointY(GameEngine.SNAKE_PREDEFINED_MOVES[moveIndex][1]);

                        // Example: a base of 1, 0 and a range of 4, 3 put the origin x in 3 to 6
                        // and y in 2 to 4.
                        fromX = GameEngine.smSnakeBlockWidth + fromX + (java.lang.Math.abs(GameEngine.smRand.nextInt()) % toX);
                        fromY = GameEngine.smSnakeBlockWidth + fromY + (java.lang.Math.abs(GameEngine.smRand.nextInt()) % toY);

                        // The two header entries are not waypoints, so a move with 6 entries
                        // yields 4 waypoints.
                        GameEngine.smNumberOfWayPoints = GameEngine.SNAKE_PREDEFINED_MOVES[moveIndex].Length - 2;

                        for (int i = 0; i < GameEngine.smNumberOfWayPoints; i ++) {
                            GameEngine.smSnakeWayPoints[i] = GameEngine.setWayPoint(fromX + GameEngine.getWayPointX(GameEngine.SNAKE_PREDEFINED_MOVES[moveIndex][i + 2]), fromY + GameEngine.getWayPointY(GameEngine.SNAKE_PREDEFINED_MOVES[moveIndex][i + 2]));
                        }

                        break;
                    case 2 :
                        // A snake heading down is sent sideways at random, so the attack always
                        // begins with a horizontal or upward run.
                        int tempDir = currentDir;

                        // When facing down, pick left or right at random.
                        if (tempDir == 1) {
                            if (java.lang.Math.abs(GameEngine.smRand.nextInt()) % 100 < 50) {
                                tempDir = 2;
                            } else {
                                tempDir = 3;
                            }
                        }

                        // With a border of 3, attackX ranges from 5 to PLAYFIELD_W + 4. attackY
                        // lies between 2 plus the top limit and 1 plus the bottom limit; the easy
                        // limits of 4 and 6 give 6 or 7.
                        int attackX = GameEngine.smSnakeBlockWidth + GameEngine.smSnakeVerticalAttackBorder + java.lang.Math.abs(GameEngine.smRand.nextInt()) % (GameEngine.PLAYFIELD_W - GameEngine.smSnakeVerticalAttackBorder);
                        int attackY = GameEngine.smSnakeBlockWidth + GameEngine.smSnakeHorizontalAttackTopLimit + java.lang.Math.abs(GameEngine.smRand.nextInt()) % (GameEngine.smSnakeHorizontalAttackBottomLimit - GameEngine.smSnakeHorizontalAttackTopLimit);

                        // This is PLAYFIELD_W + 3 in element coordinates, which puts the tile
                        // beyond the right edge of the playfield.
                        int playfieldMaxWidth = (GameEngine.smSnakeBlockWidth << 1) + GameEngine.PLAYFIELD_W - 1;
                        // Heading left: run to the left edge on the current row, climb to the top,
                        // cross to attackX, then dive straight down to 2 plus the attack depth.
                        // Heading right mirrors this along the far right column.
                        if (tempDir == 2) {
                            GameEngine.smSnakeWayPoints[0] = GameEngine.setWayPoint(0, headY);
                            GameEngine.smSnakeWayPoints[1] = GameEngine.setWayPoint(0, 0);
                            GameEngine.smSnakeWayPoints[2] = GameEngine.setWayPoint(attackX, 0);
                            GameEngine.smSnakeWayPoints[3] = GameEngine.setWayPoint(attackX, GameEngine.smSnakeBlockWidth + GameEngine.smSnakeVerticalAttackDepth);
                        } else if (tempDir == 3) {
                            GameEngine.smSnakeWayPoints[0] = GameEngine.setWayPoint(playfieldMaxWidth, headY);
                            GameEngine.smSnakeWayPoints[1] = GameEngine.setWayPoint(playfieldMaxWidth, 0);
                            GameEngine.smSnakeWayPoints[2] = GameEngine.setWayPoint(attackX, 0);
                            GameEngine.smSnakeWayPoints[3] = GameEngine.setWayPoint(attackX, GameEngine.smSnakeBlockWidth + GameEngine.smSnakeVerticalAttackDepth);
                        } else { // Facing up.
                            // Heading up: climb to the top in the current column, go to one side
                            // at random, drop to attackY, then sweep horizontally across the
                            // playfield.
                            GameEngine.smSnakeWayPoints[0] = GameEngine.setWayPoint(headX, 0);
                            if (java.lang.Math.abs(GameEngine.smRand.nextInt()) % 100 < 50) {
                                GameEngine.smSnakeWayPoints[1] = GameEngine.setWayPoint(0, 0);
                                GameEngine.smSnakeWayPoints[2] = GameEngine.setWayPoint(0, attackY);
                                GameEngine.smSnakeWayPoints[3] = GameEngine.setWayPoint(GameEngine.smSnakeBlockWidth + GameEngine.PLAYFIELD_W - 2, attackY);
                            } else {
                                GameEngine.smSnakeWayPoints[1] = GameEngine.setWayPoint(playfieldMaxWidth, 0);
                                GameEngine.smSnakeWayPoints[2] = GameEngine.setWayPoint(playfieldMaxWidth, attackY);
                                GameEngine.smSnakeWayPoints[3] = GameEngine.setWayPoint(GameEngine.smSnakeBlockWidth + 2, attackY);
                            }
                        }

                        GameEngine.smNumberOfWayPoints = 4;
                        break;
                    default :
                        break;
                }

                // The walk through the new set starts at its first waypoint.
                GameEngine.smCurrentWayPoint = 0;
            }

            // Update with next waypoint's coordinates.
            destinationX = GameEngine.getWayPointX(GameEngine.smSnakeWayPoints[GameEngine.smCurrentWayPoint]);
            // Distances are recomputed against the new waypoint so the turn decision below uses
            // it.
            destinationY = GameEngine.getWayPointY(GameEngine.smSnakeWayPoints[GameEngine.smCurrentWayPoint]);

            tempDistX = destinationX - headX;
            tempDistY = destinationY - headY;
        }

        // The direction is kept while the waypoint is still at least a block width ahead along the
        // current direction. Otherwise the head turns at a right angle, so it never reverses
        // directly. Example: heading right with dx 0 and dy -4, it turns up.
        if (tempDistX <= -GameEngine.smSnakeBlockWidth && currentDir == 2) {
            // Don't change direction.
        } else if (tempDistX >= GameEngine.smSnakeBlockWidth && currentDir == 3) {
            // Don't change direction.
        } else if (tempDistY <= -GameEngine.smSnakeBlockWidth && currentDir == 0) {
            // Don't change direction.
        } else if (tempDistY >= GameEngine.smSnakeBlockWidth && currentDir == 1) {
            // Don't change direction.
        } else {
            // Need to change direction.
            if (currentDir == 2 || currentDir == 3) {
                // Was facing left or right, now can attack up or down.
                if (tempDistY < 0) {
                    currentDir = 0;
                } else {
                    // A vertical distance of 0 turns the head down.
                    currentDir = 1;
                }
            } else {
                // Was facing down or up, now can attack left or right.
                if (tempDistX < 0) {
                    currentDir = 2;
                } else {
                    // A horizontal distance of 0 turns the head right.
                    currentDir = 3;
                }
            }

            // Head tile type matching the new direction.
            int imgToSet = 0;
			// Tile types 7 to 10 are the head images for up, down, left and right.
			switch( currentDir ){
                case 0 :
                    imgToSet = 7;
                    break;
                case 1 :
                    imgToSet = 8;
                    break;
                case 2 :
                    imgToSet = 9;
                    break;
                case 3 :
                    imgToSet = 10;
                    break;
            }

            // The image goes to the tile of the last list element, which init made the head.
            int snakeTileIndex = GameEngine.getItem(GameEngine.smSnakeList[GameEngine.smNumOfSnakeTiles - 1]);
            GameEngine.smTileVector[snakeTileIndex] = GameEngine.setTileSimplexType(GameEngine.smTileVector[snakeTileIndex], imgToSet);
        }

        // When no turn was needed, the incoming direction comes back unchanged.
        return currentDir;
    }

    /*
        Stops the snake for 8 turns.
    */
    private static void stopSnake() {
        // Eight 250 ms ticks pause movement for 2 seconds. The countdowns keep running while the
        // snake is paused.
        GameEngine.smSnakeStopTimeLimit = 8; // 1 Turn = 0.25 seconds.
    }

    private static void resetSnake() {
        // Clearing the stop lets the snake move on the next tick on which its move timer is also
        // 0.
        GameEngine.smSnakeStopTimeLimit = 0;
    }

    // END SNAKE MODE

    // BEGIN TILE-DEPENDANT FUNCTIONS

    public static bool isTileSimplexAlive(int a_value) {
        // The kill flag is the sign bit. The arithmetic shift yields -1 when it is set, and
        // masking that gives a non-zero value, so a tile reads as alive only when the bit is
        // clear.
        return (a_value >> 31 & GameEngine.TILE_KILL_MASK) == 0;
    }

    public static int getTileSimplexSize(int a_value) {
        // Every getter shifts its field down to bit 0 and masks it. The bit offsets are type 23,
        // color 20, time 15, state 12, counter 10, x 5 and y 0.
        return a_value >> GameEngine.TILE_SIZE_BIT & GameEngine.TILE_SIZE_MASK;
    }

    public static int getTileSimplexType(int a_value) {
        return a_value >> 23 & GameEngine.TILE_TYPE_MASK;
    }

    public static int getTileSimplexColor(int a_value) {
        return a_value >> 20 & GameEngine.TILE_COLR_MASK;
    }

    public static int getTileSimplexTime(int a_value) {
        return a_value >> 15 & GameEngine.TILE_TIME_MASK;
    }

    public static int getTileSimplexState(int a_value) {
        return a_value >> 12 & GameEngine.TILE_STATE_MASK;
    }

    public static int getTileSimplexCounter(int a_value) {
        return a_value >> 10 & GameEngine.TILE_CNTR_MASK;
    }

    public static int getTileSimplexXPos(int a_value) {
        return a_value >> 5 & GameEngine.TILE_XPOS_MASK;
    }

    public static int getTileSimplexYPos(int a_value) {
        return a_value & GameEngine.TILE_YPOS_MASK;
    }

    public static int setTileSimplexType(int a_value, int a_type) {
        // Every setter clears its field with the negated mask and ORs in the value masked to the
        // field width. An oversized value is truncated instead of spilling into neighbouring
        // fields.
        return a_value & GameEngine.TILE_TYPE_NEG_MASK | (a_type & GameEngine.TILE_TYPE_MASK) << 23;
    }

    public static int setTileSimplexColor(int a_value, int a_type) {
        return a_value & GameEngine.TILE_COLR_NEG_MASK | (a_type & GameEngine.TILE_COLR_MASK) << 20;
    }

    public static int setTileSimplexTime(int a_value, int a_time) {
        return a_value & GameEngine.TILE_TIME_NEG_MASK | (a_time & GameEngine.TILE_TIME_MASK) << 15;
    }

    public static int setTileSimplexState(int a_value, int a_state) {
        return a_value & GameEngine.TILE_STATE_NEG_MASK | (a_state & GameEngine.TILE_STATE_MASK) << 12;
    }

    public static int setTileSimplexCounter(int a_value, int a_counter) {
        return a_value & GameEngine.TILE_CNTR_NEG_MASK | (a_counter & GameEngine.TILE_CNTR_MASK) << 10;
    }

    public static int setTileSimplexXPos(int a_value, int a_xpos) {
        // Example: an x of 7 is stored as 7 shifted left by 5, which is 224, with the other fields
        // kept.
        return a_value & GameEngine.TILE_XPOS_NEG_MASK | (a_xpos & GameEngine.TILE_XPOS_MASK) << 5;
    }

    public static int setTileSimplexYPos(int a_value, int a_ypos) {
        return a_value & GameEngine.TILE_YPOS_NEG_MASK | a_ypos & GameEngine.TILE_YPOS_MASK;
    }

    public static int killTileSimplex(int a_value) {
        // ORing with int.MinValue sets only the sign bit, which isTileSimplexAlive reads as dead.
        // The position and the other fields are kept, so setTileSimplexAlive can revive the tile
        // in place.
        return a_value | int.MinValue;
    }

    public static int setTileSimplexAlive(int a_value) {
        return a_value & TILE_KILL_NEG_MASK;
    }

    public static int encodeTileSimplexStatus(int a_size, int a_type, int a_color, int a_time, int a_state, int a_counter, int a_xpos, int a_ypos) {
    	// The counter argument is ignored. Types 3 and 12 map to 0, 4 and 13 to 1, 5 and 14 to 3,
    	// and every other type to 0.
    	int colorCounter = 0;
        
    	// The counter is derived from the tile type.
    	switch( a_type ){
    		case 3 :
    		case 12 :
    			colorCounter = 0;
    			break;
    			
    		case 4 :
    		case 13 :
    			colorCounter = 1;
    			break;
    			
    		case 5 :
    		case 14 :
    			colorCounter = 3;
    			break;
    		
    		default :
    			colorCounter = 0;
    			break;
    	}
		
		return (a_size & GameEngine.TILE_SIZE_MASK) << GameEngine.TILE_SIZE_BIT |
               (a_type & GameEngine.TILE_TYPE_MASK) << 23 |
               (a_color & GameEngine.TILE_COLR_MASK) << 20 |
               (a_time & GameEngine.TILE_TIME_MASK) << 15 |
               (a_state & GameEngine.TILE_STATE_MASK) << 12 |
               (colorCounter & GameEngine.TILE_CNTR_MASK) << 10 |
               (a_xpos & GameEngine.TILE_XPOS_MASK) << 5 |
               a_ypos & GameEngine.TILE_YPOS_MASK;
    }

    /// <summary>
    /// The results go into the caller's array, and a null array is skipped so callers can ask only
    /// for a yes or no. The id slot is always reset to -1.
    /// </summary>
    private static void setCollisionInfo(int[] a_col,
                                         int a_dist2, int a_x, int a_y,
                                         int a_normX, int a_normY,
                                         int a_liftX, int a_liftY) {
        if (a_col != null) {
            a_col[GameEngine.COL_DISTANCE_2_OFFSET] = a_dist2;
            a_col[GameEngine.COL_POINT_X_OFFSET] = a_x;
            a_col[GameEngine.COL_POINT_Y_OFFSET] = a_y;
            a_col[GameEngine.COL_NORMAL_X_OFFSET] = a_normX;
            a_col[GameEngine.COL_NORMAL_Y_OFFSET] = a_normY;
            a_col[GameEngine.COL_LIFT_X_OFFSET] = a_liftX;
            a_col[GameEngine.COL_LIFT_Y_OFFSET] = a_liftY;
            a_col[GameEngine.COL_ID_OFFSET] = -1;
        }
    }

    /// <summary>
    /// Type 0 reports no hit. Types 1 to 4 always report a hit at the segment start, with a unit
    /// normal and a lift of 2 in the arrow's direction. Types 5 to 11 test selected sides: 5 all, 6
    /// left, top and bottom, 7 right, top and bottom, 8 left and top, 9 right and top, 10 left and
    /// bottom, 11 right and bottom. Other values return true without filling a_col.
    /// </summary>
    public static bool tileCollisionCheck(int[] a_col,
                                     int a_tx, int a_ty,
                                     int a_x0, int a_y0, int a_x1, int a_y1,
                                     int a_tt) {
        bool ret = true;
        switch (a_tt) {
            case 0: { // Empty.
                ret = false;
                break;
            }

            case 1: { // Arrow right.
                setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, PHYSICS_UNIT_LENGTH, 0, 2, 0);
                break;
            }

            case 2: { // Arrow left.
                setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, -PHYSICS_UNIT_LENGTH, 0, -2, 0);
                break;
            }

            case 3: { // Arrow down.
                setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, 0, PHYSICS_UNIT_LENGTH, 0, 2);
                break;
            }

            case 4: { // Arrow up.
                setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, 0, -PHYSICS_UNIT_LENGTH, 0, -2);
                break;
            }

            case 5: {
                ret = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, true, true, true, true);
                break;
            }

            case 6: {
                ret = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, true, false, true, true);
                break;
            }

            case 7: {
                ret = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, false, true, true, true);
                break;
            }

            case 8: {
                ret = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, true, false, true, false);
                break;
            }

            case 9: {
                ret = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, false, true, true, false);
                break;
            }

            case 10: {
                ret = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, true, false, false, true);
                break;
            }

            case 11: {
                ret = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, false, true, false, true);
                break;
            }
        }
        return ret;
    }

    public static bool collidesTileBlocker(int[] a_col,
                                     int a_tx, int a_ty,
                                     int a_x0, int a_y0, int a_x1, int a_y1,
                                     bool a_left, bool a_right, bool a_top, bool a_bottom) {
        bool ret = true;

        int normX = 0;
        int normY = 0;

        // A segment with no horizontal extent cannot cross a left or right side, and one with no
        // vertical extent cannot cross a top or bottom side.
        if (a_x0 == a_x1) {
            a_left = a_right = false;
        }
        if (a_y0 == a_y1) {
            a_top = a_bottom = false;
        }

        // Only a segment start lying exactly on an enabled side counts, checked in the order left,
        // right, top, bottom, and the first match wins. Example: a_x0 0 with a_x1 5 and left
        // enabled gives a normal of minus PHYSICS_UNIT_LENGTH along x and a lift of -2.
        if (a_left && a_x0 == 0) {
            normX = -1;
        } else if (a_right && a_x0 == PHYSICS_BLOCK_WIDTH) {
            normX = 1;
        } else if (a_top && a_y0 == 0) {
            normY = -1;
        } else if (a_bottom && a_y0 == PHYSICS_BLOCK_HEIGHT) {
            normY = 1;
        } else {
            ret = false;
        }

        if (ret) {
            setCollisionInfo(a_col, 0,
                          a_tx + a_x0, a_ty + a_y0,
                          normX * PHYSICS_UNIT_LENGTH, normY * PHYSICS_UNIT_LENGTH,
                          2 * normX, 2 * normY);
        }
        return ret;
    }

    public static bool isBlack(int a_value) {
        // List words pack color in bit 31, item from bit 23, next from bit 15 and arg0 in the low
        // bits. listItem always sets the color bit to 1, so new items do not read as black.
        return (a_value >> 31 & GameEngine.LIST_COLR_MASK) == 0;
    }

    public static int getItem(int a_value) {
        return a_value >> 23 & GameEngine.LIST_ITEM_MASK;
    }

    public static int getNext(int a_value) {
        return a_value >> 15 & GameEngine.LIST_NEXT_MASK;
    }

    public static int getArg0(int a_value) {
        return a_value & GameEngine.LIST_ARG0_MASK;
    }

    public static int setColor(int a_value, int a_color) {
        return a_value & GameEngine.LIST_COLR_NEG_MASK | (a_color & GameEngine.LIST_COLR_MASK) << 31;
    }

    public static int setItem(int a_value, int a_item) {
        return a_value & GameEngine.LIST_ITEM_NEG_MASK | (a_item & GameEngine.LIST_ITEM_MASK) << 23;
    }

    public static int setNext(int a_value, int a_next) {
        return a_value & GameEngine.LIST_NEXT_NEG_MASK | (a_next & GameEngine.LIST_NEXT_MASK) << 15;
    }

    public static int setArg0(int a_value, int a_next) {
        // arg0 sits in the low bits without a shift. The rest of the word is kept through the
        // negated mask.
        return a_value & GameEngine.LIST_ARG0_NEG_MASK | a_next & a_next & LIST_ARG0_MASK;
    }

    public static int listItem(int a_item, int a_next, int a_arg0) {
        return (1 & GameEngine.LIST_COLR_MASK) << 31 |
        	   (a_item & GameEngine.LIST_ITEM_MASK) << 23 |
               (a_next & GameEngine.LIST_NEXT_MASK) << 15 |
               a_arg0 & GameEngine.LIST_ARG0_MASK;
    }

    public static void initMathematics() {
        // The table is built with an incremental rotation of 2π/256 per entry, starting from the
        // point 0, 2^15. x follows the sine scaled by 2^15 and is stored doubled, so entries
        // approximate the sine times 2^16; index 64, a quarter turn, is near 65536.
        const int k_PI = 804; // 0.0245437 * 2^15
        int x = 0;
        int y = 32768;

        // Sinusoidal table creation using spin-off coordinates.
        GameEngine.smSinTable = new int[256];
        for (int i = 0; i < 128; i ++) {
            GameEngine.smSinTable[i] = x << 1;
            y -= (x * k_PI >> 15);
            x += (y * k_PI >> 15);
        }

        // The second half-turn reuses the first half negated, since sin(a + π) is -sin(a).
        for (int i = 128; i < 256; i ++) {
            GameEngine.smSinTable[i] = -GameEngine.smSinTable[i - 128];
        }

        // Calculate the total probability.
    	if( Statics.INCLUDE_ULTIMATE_MODE ){
	        // The sum is computed only when ultimate mode is included. It is the total against
	        // which individual power-up probabilities are weighed.
	        GameEngine.smTotalPowerupProbability = 0;
	        for (int i = 0; i < GameEngine.POWERUP_PROBABILITIES.Length; i ++) {
	            GameEngine.smTotalPowerupProbability += GameEngine.POWERUP_PROBABILITIES[i];
	        }
        }
    }

    public static int rand() {
        // m_rnd is advanced by a multiply-add that wraps on int overflow, so the sequence depends
        // entirely on its current value.
        GameEngine.m_rnd = GameEngine.RANDOM_COEFF * GameEngine.m_rnd + GameEngine.RANDOM_COEFF;
        return GameEngine.m_rnd;
    }

    public static int getSin(int a_angle) {
        // Angles use 256 units per turn, and masking wraps any int, so -1 reads entry 255.
        return GameEngine.smSinTable[a_angle & 255];
    }

    public static int getCos(int a_angle) {
        // Adding 64, a quarter turn, before masking turns the sine table into cosine.
        return GameEngine.smSinTable[a_angle + 64 & 255];
    }

    /// <summary>
    /// This computes the integer square root digit by digit, two bits at a time, from 2^28
    /// downward. Example for 10: at bit 4 the remainder becomes 6 and sqrt 4, and at bit 1 sqrt
    /// becomes 3, which is floor(√10). A negative input returns 0.
    /// </summary>
    public static int sqrt(int a_r) {
        int bit = 0,
            sqrt = 0,
            remainder = 0;

        bit = 268435456;                  // 2^28.

        while (bit != 0) {
            remainder = sqrt + bit;
            sqrt >>= 1;
            if (remainder <= a_r) {
                a_r -= remainder;
                sqrt += bit;
            }
            bit >>= 2;
        }
        return sqrt;                      // Integer part.
    }

    private static int dot(int x0, int y0, int x1, int y1) {
        // Both vectors are fixed-point with PHYSICS_UNIT_LENGTH as 1, so dividing once keeps the
        // result on the same scale. Two unit vectors along the same axis give PHYSICS_UNIT_LENGTH.
        return (x0 * x1 + y0 * y1) / PHYSICS_UNIT_LENGTH;
    }

	public static void setupClassicModeLevel(int levelIndex) {
        Debugger.verbose( "Setting "+levelIndex+' '+Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_SNAKE+' '+NUM_OF_CLASSIC_MODE_LEVELS );
        
        // Indices below NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_SNAKE load a classic level into playfield 0; higher
        // ones build the snake playfield instead.
        if( levelIndex < Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_SNAKE ){ // /Classic/
        	// The classic level numbered levelIndex is loaded into playfield 0.
        	loadLevel( Toolkit.getResourceStream( 65538 ), levelIndex, 0, 0, false );
        } else { // /Ultimate/ Modes.
        	// When snake support is compiled out, nothing is loaded and only a warning is logged.
        	if( Statics.USE_SNAKE ){
				int numberOfPowerUps, j;
				// Init and Load Snake playfield.
		        initSnakePlayfield(0);
		        // The snake level starts on color profile 0.
		        VisualEngine.sm_currentColorProfile = 0;
		        
		        // Collecting the available power ups.
		        for( j = 0, numberOfPowerUps = 0; j < POWERUP_AVAILABLE.Length; j ++ ){
		        	if( POWERUP_AVAILABLE[j] ){
		        		// Indices of enabled power-ups are packed in ascending order at the front
		        		// of sm_possiblePowerUps, and sm_numOfPowerUps records how many are valid.
		        		sm_possiblePowerUps[numberOfPowerUps ++] = j;
		        	}
		        }
		        sm_numOfPowerUps = numberOfPowerUps;
	        } else {
				Debugger.verbose( "Warning: Trying to set up snake level without snake" );
	        }
        }
    }
}
