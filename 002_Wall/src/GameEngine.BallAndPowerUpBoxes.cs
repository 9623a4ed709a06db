/*
 * Advances balls and power-up boxes each frame, runs swept collision tests against boxes, and
 * starts, resets and cancels power-ups through shared static state. updateBall consumes the
 * contact record that collides writes into ball slots 16 to 23, with slot 16 holding -1 when there
 * was no hit. The private collides overload works on an object's box (x and y in slots 4 and 5,
 * width and height in 14 and 15) and leaves the contact in smCollisionPoints. initPowerUps,
 * resetPowerUps and blockPowerUp each edit the same smLasers, smMines, smRockets, smGrenades and
 * smSmartBombs arrays, and only where the matching Statics flag is on.
 */
using java.lang;

public partial class GameEngine
{
	public static void updateBall(int[] a_obj, int a_index, int a_deltaTime)
	{
		// Slot 1 is the ball state. State 18 keeps the ball centred on the paddle until action
		// input, 16 moves it, and 17 holds it at a stored paddle offset.
		switch (a_obj[1])
		{
		case 18:
			if (KEY_ACTION_PRESSED || POINTER_ACTION)
			{
				// Scale 8 cancels the later >>3 in the speed formula, giving speed = smBallSpeed *
				// normal / PHYSICS_UNIT_LENGTH.
				smBallSpeedScaleFactor = 8;
				a_obj[1] = 16;
				giveImpulse(a_obj, 1, a_deltaTime);
				KEY_ACTION_PRESSED = false;
				POINTER_ACTION_USED = true;
				if (Statics.TIME_ATTACK_SCORE_FIX && Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode == 3 && !ElneNia.addTimeAttackTime)
				{
					ElneNia.addTimeAttackTime = true;
				}
				notifyPowerUps(a_index, 12, -1, -1, true);
			}
			// Paddle x plus half its width; this runs every frame, including the one where the
			// ball is released.
			a_obj[4] = smPaddle[0][4] + smPaddle[0][14] / 2;
			break;
		case 16:
			// Slot 16 holds the contact distance that collides stored this frame; any value other
			// than -1 means a contact is pending.
			if (a_obj[16] != -1)
			{
				int colId = a_obj[23];
				int colType = getTypeFromCollisionId(colId);
				int colRef = getReferenceFromCollisionId(colId);
				int tileType = 0;
				if (colId != 4096 && colType > 4)
				{
					tileType = getTileSimplexType(smTileVector[colRef]);
				}
				if (colId == 4096)
				{
					notifyPowerUps(a_index, 12, -1, -1, false);
				}
				else
				{
					notifyPowerUps(a_index, 14, colType, colRef, false);
					// Hits on tiles of simplex type 0 or 2 leave the idle power-up timer running;
					// any other tile type restarts it.
					if (tileType != 2 && tileType != 0)
					{
						smIdlePowerUpTimer = 0;
					}
				}
				// A 4096 contact replaces the velocity with the stored normal scaled by ball
				// speed, so the outgoing angle depends only on the contact normal and not on the
				// incoming velocity.
				if (colId == 4096)
				{
					a_obj[6] = (smBallSpeed * smBallSpeedScaleFactor * a_obj[19] >> 3) / PHYSICS_UNIT_LENGTH;
					a_obj[7] = (smBallSpeed * smBallSpeedScaleFactor * a_obj[20] >> 3) / PHYSICS_UNIT_LENGTH;
					// Offset of the contact x from the paddle's x; state 17 adds it back to the
					// paddle x so a held ball keeps its place on the paddle.
					a_obj[9] = a_obj[17] + a_obj[21] - smPaddle[0][9];
				}
				else if ((smPaddle[0][2] & 1024) == 0 || colType < 5 || tileType == 2 || tileType == 7 || tileType == 8 || tileType == 9 || tileType == 10 || tileType == 11)
				{
					// The velocity is reflected unless the layer metadata is 1 or 2 and the
					// contact distance is 0. In that case only contacts with colType above 5 raise
					// event 80.
					if (smLayersMetadata[smSOI][0] != 1 && smLayersMetadata[smSOI][0] != 2 || a_obj[16] != 0)
					{
						// Components along the contact normal (slots 19, 20) and along its
						// perpendicular (-ny, nx); the rebuilt vector keeps the perpendicular part
						// and negates the normal part.
						int normalDot = dot(a_obj[6], a_obj[7], a_obj[19], a_obj[20]);
						int tangentDot = dot(a_obj[6], a_obj[7], -a_obj[20], a_obj[19]);
						a_obj[6] = (-tangentDot * a_obj[20] - normalDot * a_obj[19]) / PHYSICS_UNIT_LENGTH;
						a_obj[7] = (tangentDot * a_obj[19] - normalDot * a_obj[20]) / PHYSICS_UNIT_LENGTH;
					}
					else if (colType > 5)
					{
						addEvent(80, 500, 3);
					}
				}
				// The ball is snapped to the contact point plus the stored offset in slots 21 and
				// 22, so it does not overshoot the surface.
				a_obj[4] = a_obj[17] + a_obj[21];
				a_obj[5] = a_obj[18] + a_obj[22];
			}
			else
			{
				// Velocity is applied per 1024 time units: vx 2048 over dt 16 moves x by 32.
				a_obj[4] += a_obj[6] * a_deltaTime >> 10;
				a_obj[5] += a_obj[7] * a_deltaTime >> 10;
				// Slot 10 is a one-shot horizontal push that is added to vx once and then cleared.
				a_obj[6] += a_obj[10];
				a_obj[10] = 0;
			}
			break;
		case 17:
			if (Statics.USE_POWERUP_MAGNET)
			{
				// Input, paddle state 2, or slot 2 set to 1 releases the held ball. Slot 2 is
				// cleared at the end of every update, so it must be set again each frame it is
				// needed.
				if (KEY_ACTION_PRESSED || (POINTER_ACTION && !POINTER_ACTION_USED) || smPaddle[0][1] == 2 || a_obj[2] == 1)
				{
					if (Statics.ENSURE_KEY_ACTION_PRESSED)
					{
						KEY_ACTION_PRESSED = false;
					}
					POINTER_ACTION_USED = true;
					a_obj[1] = 16;
					notifyPowerUps(a_index, 12, -1, -1, true);
				}
				a_obj[4] = smPaddle[0][4] + a_obj[9];
			}
			break;
		}
		a_obj[2] = 0;
	}

	public static void updatePowerUpBox(int[] a_obj, int a_deltaTime)
	{
		if (a_obj[1] == 0)
		{
			return;
		}
		// Slot 3 is the box's age. Once it passes the lifetime the box goes to state 0, and later
		// calls return at once.
		if (a_obj[3] > POWER_UP_BOX_LIFETIME_IN_MS)
		{
			a_obj[1] = 0;
			return;
		}
		a_obj[4] += a_obj[6] * a_deltaTime >> 10;
		a_obj[5] += a_obj[7] * a_deltaTime >> 10;
		a_obj[3] += a_deltaTime;
	}

	private static bool isBallInRestrictedArea(bool a_top, bool a_left, int a_moveX)
	{
		bool inArea = false;
		// Only ball 0 is tested.
		for (int i = 0; i < 1; i++)
		{
			if (isObjectInRestrictedArea(smBalls[i], a_ball: true, a_moveX, a_top, a_left))
			{
				inArea = true;
				break;
			}
		}
		return inArea;
	}

	private static bool isObjectInRestrictedArea(int[] a_obj, bool a_ball, int a_moveX, bool a_top, bool a_left)
	{
		bool result = false;
		// The right-hand area starts BALL_RADIUS + 30 short of the playfield's right edge. The
		// left-hand area starts at -PADDLE_DEFAULT_SPEED.
		int areaX = ((!a_left) ? (PLAYFIELD_W * PHYSICS_BLOCK_WIDTH - BALL_RADIUS - 30) : (-PADDLE_DEFAULT_SPEED));
		int a_y = ((!a_top) ? smPaddle[0][5] : smPaddle[1][5]);
		int a_width = RESTRICTION_AREA_TRIGGER_WIDTH;
		int a_height = RESTRICTION_AREA_TRIGGER_HEIGHT;
		result = intersects(a_obj, a_ball, a_moveX, areaX, a_y, a_width, a_height);
		return result;
	}

	public static bool intersects(int[] a_obj, bool a_ball, int a_moveX, int a_x, int a_y, int a_width, int a_height)
	{
		if (a_obj != null)
		{
			// A ball's x and y are its centre, so the radius in slot 13 is subtracted to get the
			// top-left corner. a_moveX tests a shifted position without moving the object.
			int left = a_obj[4] - ((!a_ball) ? 0 : a_obj[13]) + a_moveX;
			int top = a_obj[5] - ((!a_ball) ? 0 : a_obj[13]);
			int right = a_obj[14] + left;
			int bottom = a_obj[15] + top;
			// Edges are inclusive, so boxes that only touch still count as intersecting.
			return a_x <= right && a_x + a_width >= left && a_y <= bottom && a_y + a_height >= top;
		}
		return false;
	}

	public static bool intersects(int[] a_objA, int[] a_objB, bool a_centerA, bool a_centerB)
	{
		if (a_objA != null && a_objB != null)
		{
			// With a_center set, slots 4 and 5 are read as the box centre and half the size is
			// subtracted. Otherwise they are read as the top-left corner.
			int leftA = a_objA[4] - ((!a_centerA) ? 0 : (a_objA[14] / 2));
			int topA = a_objA[5] - ((!a_centerA) ? 0 : (a_objA[15] / 2));
			int rightA = a_objA[14] + leftA;
			int bottomA = a_objA[15] + topA;
			int leftB = a_objB[4] - ((!a_centerB) ? 0 : (a_objB[14] / 2));
			int topB = a_objB[5] - ((!a_centerB) ? 0 : (a_objB[15] / 2));
			int rightB = a_objB[14] + leftB;
			int bottomB = a_objB[15] + topB;
			return leftB <= rightA && rightB >= leftA && topB <= bottomA && bottomB >= topA;
		}
		return false;
	}

	public static bool collides(int[] a_objA, int[] a_objB, int a_deltaTime, bool a_preserveMin)
	{
		bool result = false;
		bool hit = false;
		int minIndex = -1;
		// With a_preserveMin, the distance already in slot 16 is the one to beat, so several calls
		// in one frame keep the nearest contact. Otherwise any hit is accepted.
		int minDist = ((!a_preserveMin) ? (-1) : a_objA[16]);
		int nextX = a_objA[4] + (a_objA[6] * a_deltaTime >> 10);
		int nextY = a_objA[5] + (a_objA[7] * a_deltaTime >> 10);
		for (int i = 0; i < 3; i++)
		{
			smPhysicsColPoints[i][0] = -1;
		}
		// A stationary object reports no collision, but the collision points have still been
		// reset.
		if (a_objA[6] == 0 && a_objA[7] == 0)
		{
			return result;
		}
		if (a_objB == null)
		{
			// Three probe points at 5/6 of the radius: one straight ahead and two perpendicular to
			// the motion. Example: r 12, velocity (3, 4) gives speed 5 and offsets (12, 16). The
			// probes are then (-16, 12), (12, 16) and (16, -12).
			int speed = sqrt(a_objA[6] * a_objA[6] + a_objA[7] * a_objA[7]);
			int offsetX = 5 * a_objA[13] * a_objA[6] / (6 * speed);
			int offsetY = 5 * a_objA[13] * a_objA[7] / (6 * speed);
			smPhysicsCirclePoints[0] = -offsetY;
			smPhysicsCirclePoints[1] = offsetX;
			smPhysicsCirclePoints[2] = offsetX;
			smPhysicsCirclePoints[3] = offsetY;
			smPhysicsCirclePoints[4] = offsetY;
			smPhysicsCirclePoints[5] = -offsetX;
			for (int j = 0; j < 3; j++)
			{
				hit = collides(smPhysicsColPoints[j], a_objA[4] + smPhysicsCirclePoints[2 * j], a_objA[5] + smPhysicsCirclePoints[2 * j + 1], nextX + smPhysicsCirclePoints[2 * j], nextY + smPhysicsCirclePoints[2 * j + 1], true);
				// Distances are squared lengths from setCollisionInfo, so the nearest probe wins
				// without taking a square root.
				if (hit && (minDist == -1 || minDist > smPhysicsColPoints[j][0]))
				{
					minIndex = j;
					minDist = smPhysicsColPoints[j][0];
				}
			}
		}
		else
		{
			smPhysicsCirclePoints[0] = 0;
			// Against a single box, one probe sits half a radius above or below the centre, on the
			// side the object is moving toward vertically.
			smPhysicsCirclePoints[1] = ((a_objA[7] <= 0) ? (-1) : 1) * a_objA[13] / 2;
			hit = collides(smPhysicsColPoints[0], a_objB, a_objA[4] + smPhysicsCirclePoints[0], a_objA[5] + smPhysicsCirclePoints[1], nextX + smPhysicsCirclePoints[0], nextY + smPhysicsCirclePoints[1]);
			if (hit && (minDist == -1 || minDist > smPhysicsColPoints[0][0]))
			{
				minIndex = 0;
				minDist = smPhysicsColPoints[0][0];
			}
		}
		// A hit is written only when it is nearer than the stored one, or when there is no stored
		// one (negative slot 16) or no preserving.
		if (minIndex != -1 && (!a_preserveMin || a_objA[16] < 0 || a_objA[16] > smPhysicsColPoints[minIndex][0]))
		{
			a_objA[16] = smPhysicsColPoints[minIndex][0];
			// The probe offset is subtracted so that slots 17 and 18 give the centre position at
			// contact rather than the probe position.
			a_objA[17] = smPhysicsColPoints[minIndex][1] - smPhysicsCirclePoints[2 * minIndex];
			a_objA[18] = smPhysicsColPoints[minIndex][2] - smPhysicsCirclePoints[2 * minIndex + 1];
			a_objA[19] = smPhysicsColPoints[minIndex][3];
			a_objA[20] = smPhysicsColPoints[minIndex][4];
			a_objA[21] = smPhysicsColPoints[minIndex][5];
			a_objA[22] = smPhysicsColPoints[minIndex][6];
			a_objA[23] = smPhysicsColPoints[minIndex][7];
			result = true;
		}
		return result;
	}

	private static bool collides(int[] a_col, int[] a_obj, int a_x0, int a_y0, int a_x1, int a_y1)
	{
		bool hit = false;
		int minX = Math.min(a_x0, a_x1);
		int maxX = Math.max(a_x0, a_x1);
		int minY = Math.min(a_y0, a_y1);
		int maxY = Math.max(a_y0, a_y1);
		int left = a_obj[4];
		int top = a_obj[5];
		int right = left + a_obj[14];
		int bottom = top + a_obj[15];
		// Rejects at once when the bounding box of the swept segment misses the target box.
		if (minX <= right && maxX >= left && minY <= bottom && maxY >= top)
		{
			int dirX = ((a_x1 - a_x0 >= 0) ? ((a_x1 - a_x0 > 0) ? 1 : 0) : (-1));
			int dirY = ((a_y1 - a_y0 >= 0) ? ((a_y1 - a_y0 > 0) ? 1 : 0) : (-1));
			int pointIndex = 0;
			// Start already inside the box. The start is pushed 10 past the side the box is moving
			// away from, measured by the box's own vx in slot 6. Near the playfield walls the box
			// is moved instead, and the contact is forced to come from above.
			if (a_x0 <= right && a_x0 >= left && a_y0 <= bottom && a_y0 >= top)
			{
				int pushOut = 10;
				if (a_obj[6] > 0)
				{
					int shift = right - a_x0 + pushOut;
					if (right < PLAYFIELD_W * PHYSICS_BLOCK_WIDTH - BALL_WIDTH)
					{
						a_x0 += shift;
						a_x1 += shift;
					}
					else
					{
						a_obj[4] -= shift;
					}
				}
				else
				{
					int shift = a_x0 + pushOut - left;
					if (left > BALL_WIDTH)
					{
						a_x0 -= shift;
						a_x1 -= shift;
					}
					else
					{
						a_obj[4] += shift;
					}
				}
				smPaddle[0][3] = 0;
				smPaddle[0][1] = 2;
				dirX = 0;
				dirY = 1;
				pointIndex = 0;
				smCollisionPoints[0] = a_x0;
				smCollisionPoints[1] = a_y0;
				hit = true;
			}
			else
			{
				if (dirX != 0)
				{
					// Where the segment crosses the vertical face it meets first; the results go
					// into smCollisionPoints[0], [1].
					smCollisionPoints[0] = ((dirX == 1) ? left : right);
					smCollisionPoints[1] = (a_y1 - a_y0) * (smCollisionPoints[0] - a_x0) / (a_x1 - a_x0) + a_y0;
				}
				if (dirY != 0)
				{
					// Where it crosses the horizontal face; the results go into [2], [3]. A face
					// hit from above or below is checked before a side hit.
					smCollisionPoints[3] = ((dirY == 1) ? top : bottom);
					smCollisionPoints[2] = (a_x1 - a_x0) * (smCollisionPoints[3] - a_y0) / (a_y1 - a_y0) + a_x0;
				}
				if (smCollisionPoints[2] >= left && smCollisionPoints[2] <= right && smCollisionPoints[3] >= top && smCollisionPoints[3] <= bottom)
				{
					dirX = 0;
					pointIndex = 2;
					hit = true;
				}
				else if (smCollisionPoints[0] >= left && smCollisionPoints[0] <= right && smCollisionPoints[1] >= top && smCollisionPoints[1] <= bottom)
				{
					dirY = 0;
					pointIndex = 0;
					smPaddle[0][3] = 0;
					smPaddle[0][1] = 2;
					hit = true;
				}
			}
			if (hit)
			{
				bool useNormal = true;
				if (a_obj[0] == 4096)
				{
					dirY = ((a_obj != smPaddle[0]) ? (-1) : 1);
					// The normal angle comes from where along the box width the contact lies. For
					// width 100: offset 0 gives 114, offset 50 gives 64 (sent as 63), and offset
					// 100 gives 14.
					int hitOffset = ((!TEST_MODE_ON || smTestModeManualOverride) ? (smCollisionPoints[pointIndex] - left) : (Math.abs(smRand.nextInt()) % a_obj[14]));
					int angle = -100 * hitOffset / a_obj[14] + 114;
					// getCos and getSin are shifted by 16 and scaled to PHYSICS_UNIT_LENGTH; dirY
					// flips the vertical sign for boxes other than smPaddle[0].
					int normalX = getCos((angle == 64) ? 63 : angle) * PHYSICS_UNIT_LENGTH >> 16;
					int normalY = getSin((angle == 64) ? 63 : angle) * PHYSICS_UNIT_LENGTH * dirY >> 16;
					int dx = smCollisionPoints[pointIndex] - a_x0;
					int dy = smCollisionPoints[pointIndex + 1] - a_y0;
					setCollisionInfo(a_col, dx * dx + dy * dy, smCollisionPoints[pointIndex], smCollisionPoints[pointIndex + 1], normalX, -normalY, -dirX, -dirY);
					a_col[7] = collisionId(0, a_obj[0]);
					useNormal = false;
				}
				if (useNormal)
				{
					int dx = smCollisionPoints[pointIndex] - a_x0;
					int dy = smCollisionPoints[pointIndex + 1] - a_y0;
					// For other boxes the normal points against the motion on the axis that was
					// hit; the other axis was zeroed above.
					setCollisionInfo(a_col, dx * dx + dy * dy, smCollisionPoints[pointIndex], smCollisionPoints[pointIndex + 1], -dirX * PHYSICS_UNIT_LENGTH, -dirY * PHYSICS_UNIT_LENGTH, -dirX, -dirY);
					a_col[7] = collisionId(0, a_obj[0]);
				}
			}
		}
		return hit;
	}

	public static int getNumOfPowerUpElements(int a_powerUp)
	{
		// Returns 1 for any type without a count, or when that power-up's flag is off.
		int result = 1;
		switch (a_powerUp)
		{
		case 4:
			if (Statics.USE_POWERUP_LASER)
			{
				result = POWER_UP_NUM_OF_LASERS;
			}
			break;
		case 5:
			if (Statics.USE_POWERUP_MINE)
			{
				result = POWER_UP_NUM_OF_MINES;
			}
			break;
		case 11:
			if (Statics.USE_POWERUP_ROCKET)
			{
				result = POWER_UP_NUM_OF_ROCKETS;
			}
			break;
		case 12:
			if (Statics.USE_POWERUP_GRENADE)
			{
				result = 1;
			}
			break;
		case 6:
			if (Statics.USE_POWERUP_NUKE)
			{
				result = smNumOfNukes;
			}
			break;
		case 7:
		case 8:
			if (Statics.USE_POWERUP_SMART_BOMB || Statics.USE_POWERUP_FREEZE_SHOT)
			{
				result = 1;
			}
			break;
		}
		return result;
	}

	public static void resetPowerUps()
	{
		if (Statics.USE_POWERUP_LASER)
		{
			smLaserPowerUpTime = 0;
			for (int i = 0; i < POWER_UP_NUM_OF_LASERS; i++)
			{
				smLasers[i][0] = 0;
				smLasers[i][1] = 0;
				smLasers[i][2] = 0;
				smLasers[i][3] = 0;
			}
		}
		if (Statics.USE_POWERUP_MINE)
		{
			for (int j = 0; j < POWER_UP_NUM_OF_MINES; j++)
			{
				smMines[j][0] = 0;
				smMines[j][1] = 0;
				smMines[j][2] = 0;
				smMines[j][3] = 0;
				smMines[j][4] = 0;
			}
			smNumOfMines = 0;
			// A killed count equal to the maximum means no mine is live.
			smNumOfKilledMines = POWER_UP_NUM_OF_MINES;
		}
		if (Statics.USE_POWERUP_GRENADE)
		{
			for (int k = 0; k < 1; k++)
			{
				smGrenades[k][0] = 0;
				smGrenades[k][1] = 0;
				smGrenades[k][2] = 0;
				smGrenades[k][3] = 0;
				smGrenades[k][4] = 0;
				smGrenades[k][5] = 0;
			}
			smGrenadeTimer = 0;
		}
		if (Statics.USE_POWERUP_ROCKET)
		{
			for (int l = 0; l < POWER_UP_NUM_OF_ROCKETS; l++)
			{
				smRockets[l][0] = 0;
				smRockets[l][1] = 0;
				smRockets[l][2] = 0;
				smRockets[l][3] = 0;
				smRockets[l][4] = 0;
				smRockets[l][5] = 0;
				// Set inside the loop; the value after the loop is the same,
				// POWER_UP_NUM_OF_ROCKETS, when the loop runs at least once.
				smNumOfRockets = 0;
			}
		}
		if (Statics.USE_POWERUP_BALL_CONTROL)
		{
			smBallControlTime = 0;
		}
		if (Statics.USE_POWERUP_MAGNET)
		{
			smMagnetOn = false;
		}
		if (Statics.USE_POWERUP_MIX)
		{
			smMixStep = false;
			smMixTime = 0;
		}
		if (Statics.USE_POWERUP_BIG_PADDLE || Statics.USE_POWERUP_SMALL_PADDLE)
		{
			smPaddleSizeChangeTime = 0;
		}
		smNxMultiplier = 1;
	}

	public static void initPowerUps(int a_powerUp, bool a_hasAlready)
	{
		switch (a_powerUp)
		{
		case 4:
			if (Statics.USE_POWERUP_LASER)
			{
				smLaserPowerUpTime = POWER_UP_LASER_DURATION_IN_mS;
				// A repeat pickup only restarts the timer; lasers already in flight are kept.
				if (!a_hasAlready)
				{
					for (int l = 0; l < POWER_UP_NUM_OF_LASERS; l++)
					{
						smLasers[l][0] = 0;
						smLasers[l][1] = 0;
						smLasers[l][2] = 0;
						smLasers[l][3] = 0;
					}
				}
			}
			break;
		case 5:
			if (Statics.USE_POWERUP_MINE)
			{
				smNumOfMines = 0;
				smNumOfKilledMines = POWER_UP_NUM_OF_MINES;
				for (int j = 0; j < POWER_UP_NUM_OF_MINES; j++)
				{
					int mine = smMines[j][0];
					// An arithmetic shift by 31 gives 0 or -1, then it is masked. With
					// a_hasAlready false every slot is reset: for 3 mines, smNumOfMines becomes 3
					// and smNumOfKilledMines becomes 0.
					int active = mine >> 31 & MINE_ACTV_MASK;
					if (!a_hasAlready || active == 0)
					{
						smNumOfMines++;
						smNumOfKilledMines--;
						smMines[j][0] = 0;
						smMines[j][1] = 0;
						smMines[j][2] = 0;
						smMines[j][3] = 0;
						smMines[j][4] = 0;
					}
					else if (active == 1)
					{
						smNumOfKilledMines--;
					}
				}
			}
			break;
		case 11:
			if (Statics.USE_POWERUP_ROCKET && !a_hasAlready)
			{
				for (int k = 0; k < POWER_UP_NUM_OF_ROCKETS; k++)
				{
					// Bit 31 marks each rocket active, and slot 5 starts its countdown.
					smRockets[k][0] = (1 & ROCKET_ACTV_MASK) << 31;
					smRockets[k][0] |= 0;
					smRockets[k][1] = 0;
					smRockets[k][2] = 0;
					smRockets[k][3] = 0;
					smRockets[k][4] = 0;
					smRockets[k][5] = POWER_UP_ROCKET_DURATION;
					smNumOfRockets = POWER_UP_NUM_OF_ROCKETS;
				}
			}
			break;
		case 12:
			if (Statics.USE_POWERUP_GRENADE && !a_hasAlready)
			{
				for (int i = 0; i < 1; i++)
				{
					// Only bit 31 is set; the grenade starts at ball i's position.
					smGrenades[i][0] = int.MinValue;
					smGrenades[i][0] |= 0;
					smGrenades[i][1] = smBalls[i][4];
					smGrenades[i][2] = smBalls[i][5];
					smGrenades[i][3] = 0;
					smGrenades[i][4] = 0;
					smGrenades[i][5] = 0;
				}
				smGrenadeTimer = POWER_UP_GRENADE_DURATION;
			}
			break;
		case 9:
			if (Statics.USE_POWERUP_BALL_CONTROL)
			{
				smBallControlTime = POWER_UP_BALL_CONTROL_DURATION;
			}
			break;
		case 6:
			if (Statics.USE_POWERUP_NUKE && smNumOfNukes < POWER_UP_MAX_NUM_OF_NUKES)
			{
				// Nukes stop accumulating once the count reaches POWER_UP_MAX_NUM_OF_NUKES.
				smNukes[smNumOfNukes++][0] = 0;
			}
			break;
		case 7:
			if (Statics.USE_POWERUP_SMART_BOMB && !a_hasAlready)
			{
				for (int n = 0; n < MAX_NUM_OF_SMART_BOMBS; n++)
				{
					smSmartBombs[n][0] = 0;
				}
				smNumOfSmartBombs = (smNumOfInactiveSmartBombs = 0);
			}
			break;
		case 8:
			if (Statics.USE_POWERUP_FREEZE_SHOT)
			{
				for (int m = 0; m < MAX_NUM_OF_SMART_BOMBS; m++)
				{
					smSmartBombs[m][0] = 0;
					// Each freeze shot packs its fields into one int: active at bit 31, status
					// from bit 24, counter from bit 16.
					smSmartBombs[m][0] |= (1 & SMART_BOMB_ACTV_MASK) << 31;
					smSmartBombs[m][0] |= (1 & SMART_BOMB_STAT_MASK) << 24;
					smSmartBombs[m][0] |= (FREEZE_SHOT_COUNTER & SMART_BOMB_COUN_MASK) << 16;
				}
				smNumOfSmartBombs = (smNumOfInactiveSmartBombs = 0);
			}
			break;
		case 3:
			if (Statics.USE_POWERUP_MAGNET)
			{
				smMagnetOn = true;
			}
			break;
		case 10:
			if (Statics.USE_POWERUP_UNSTOPPABLE)
			{
				smUnstoppableTime = POWER_UP_UNSTOPPABLE_DURATION;
			}
			break;
		case 14:
			if (Statics.USE_POWERUP_MIX)
			{
				smMixTime = POWER_UP_MIX_DURATION;
			}
			break;
		case 15:
			if (Statics.USE_POWERUP_2X)
			{
				smNxMultiplier = 2;
				smNxTime = POWER_UP_Nx_DURATION;
			}
			break;
		case 16:
			if (Statics.USE_POWERUP_4X)
			{
				smNxMultiplier = 4;
				smNxTime = POWER_UP_Nx_DURATION;
			}
			break;
		case 17:
			if (Statics.USE_POWERUP_BIG_PADDLE)
			{
				smPaddleSizeChangeTime = 10000;
			}
			break;
		case 18:
			if (Statics.USE_POWERUP_SMALL_PADDLE)
			{
				smPaddleSizeChangeTime = 10000;
			}
			break;
		case 19:
			if (Statics.USE_POWERUP_EXTRA_LIFE)
			{
				smLives++;
				sm_extraPaddles++;
				checkAndAddAchievement(7);
				if (Statics.BUFFERED_HUD_IMAGE)
				{
					addEvent(82, 0, 0);
				}
			}
			break;
		case 20:
			if (Statics.USE_POWERUP_MIRROR)
			{
				smReverseTime = POWER_UP_MIRROR_DURATION;
			}
			break;
		}
	}

	private static bool blockPowerUp(int powerUp)
	{
		bool blocked = false;
		switch (powerUp)
		{
		case 4:
			// Lasers are cancelled only while the timer still equals the full duration, that is,
			// before any time has run down since the pickup.
			if (Statics.USE_POWERUP_LASER && smLaserPowerUpTime == POWER_UP_LASER_DURATION_IN_mS)
			{
				for (int j = 0; j < POWER_UP_NUM_OF_LASERS; j++)
				{
					smLasers[j][0] &= LASER_ACTV_NEG_MASK;
					blocked = true;
				}
			}
			break;
		case 12:
			if (Statics.USE_POWERUP_GRENADE)
			{
				for (int n = 0; n < 1; n++)
				{
					// Only grenades whose status field is 0 are cleared. This branch never sets
					// blocked, so grenade type 12 is always added to smBlockedPowerups.
					if ((smGrenades[n][0] >> 16 & GRENADE_STAT_MASK) == 0)
					{
						smGrenades[n][0] = 0;
						addEvent(61, powerUp, n);
					}
				}
			}
			break;
		case 11:
			if (Statics.USE_POWERUP_ROCKET)
			{
				for (int i = 0; i < POWER_UP_NUM_OF_ROCKETS; i++)
				{
					if ((smRockets[i][0] >> 16 & ROCKET_STAT_MASK) == 0)
					{
						smRockets[i][0] &= ROCKET_ACTV_NEG_MASK;
						blocked = true;
					}
				}
			}
			break;
		case 7:
		case 8:
		case 10:
			if ((powerUp == 7 || powerUp == 8) && (Statics.USE_POWERUP_SMART_BOMB || Statics.USE_POWERUP_FREEZE_SHOT))
			{
				for (int k = 0; k < MAX_NUM_OF_SMART_BOMBS; k++)
				{
					smSmartBombs[k][0] &= SMART_BOMB_ACTV_NEG_MASK;
					addEvent(61, powerUp, k);
					blocked = true;
				}
			}
			// Types 7 and 8 also reach this reset, so they zero the unstoppable timer whenever
			// that flag is on.
			if (Statics.USE_POWERUP_UNSTOPPABLE)
			{
				smUnstoppableTime = 0;
				addEvent(61, powerUp, 0);
				blocked = true;
			}
			break;
		}
		if (!blocked)
		{
			// A power-up that could not be cancelled is recorded as bit powerUp in
			// smBlockedPowerups.
			smBlockedPowerups |= 1 << powerUp;
		}
		return blocked;
	}
}
