using java.lang; //for Exceptions

/// <summary>
/// Every member is static, so the class acts as one shared generator.
/// </summary>
public class Generator
{
	public const int GENERATION_AREA_OFFSET_X = 0;
	/// <summary>
	/// Generated rows start this many rows below the playfield top: point-field row i is playfield
	/// row i+3, and every generated tile's y adds this offset.
	/// </summary>
	public const int GENERATION_AREA_OFFSET_Y = 3;
	/// <summary>
	/// Row count of the generation area and of every point field; generateLevel splits exactly this
	/// many rows into areas.
	/// </summary>
	public const int GENERATION_AREA_HEIGHT = 8;

	/// <summary>
	/// Capacity of smAreas, which doAreaDivision fills with one packed rectangle per leaf area.
	/// </summary>
	private const int MAX_NUM_OF_AREAS = 32;

	/// <summary>
	/// doAreaDivision always splits a rectangle wider or taller than the max and stops at a side of
	/// at most the min; with even splits, leaf areas end up 2, 4, 6 or 8 cells on each side.
	/// </summary>
	public const int AREA_WIDTH_MAX = 8;
	public const int AREA_HEIGHT_MAX = 8;
	public const int AREA_WIDTH_MIN = 2;
	public const int AREA_HEIGHT_MIN = 2;
	/// <summary>
	/// Bit offsets of the packed area word built by areaItem: x in bits 24-31, y in 16-23, width in
	/// 8-15, height in 0-7, each eight bits wide.
	/// </summary>
	public const int AREA_POSX_BIT = 24;
	public const int AREA_POSY_BIT = 16;
	public const int AREA_WIDTH_BIT = 8;
	public const int AREA_HEIGHT_BIT = 0;
	/// <summary>
	/// Size of smTempBlocks, which holds the four cells of one 2x2 window while occupyArea merges
	/// bricks.
	/// </summary>
	private const int MAX_NUM_OF_BLOCKS_IN_TRANSFORMATION_AREA = 4;

	//template
	private const int NUM_OF_TEMPLATES_OFFSET = 0;
	/// <summary>
	/// Template tables are rings. Entry 0 holds the template count. Each template, starting at
	/// TEMPLATE_START_OFFSET, stores its tile count, its minimum game difficulty and the start
	/// index of the next template, followed by its encoded tiles. The last template points back to
	/// index 1, so following the next links from any template visits all of them.
	/// </summary>
	private const int TEMPLATE_START_OFFSET = 1;
	private const int NUM_OF_TILES_OFFSET = 0;
	private const int MIN_DIFFICULTY_OFFSET = 1;
	private const int NEXT_TEMPLATE_OFFSET = 2;
	private const int TILE_START_OFFSET = 3;

	//color schemes
	private const int COLOR_R = 0;
	/// <summary>
	/// Template tiles with color 0, 1 or 2 are recoloured through getColorR, getColorG or
	/// getColorB, and the pattern ids below select how getColor shifts them.
	/// </summary>
	private const int COLOR_G = 1;
	private const int COLOR_B = 2;
	private const int NUM_OF_COLOR_PATTERNS = 3;
	private const int COLOR_PATTERN_NORMAL = 0;
	private const int COLOR_PATTERN_FLIPFLOP = 1;
	private const int COLOR_PATTERN_RANDOM = 2;

	//diophantine equations
	private const int SPECIAL_SOLUTION_NUM_OF_ROWS = 8;
	/// <summary>
	/// smSpecialSolutionsForDiophantineEquation is read as eight rows of two percentages;
	/// occupyArea picks a row from how much of an area's point total its target asks for.
	/// </summary>
	private const int SPECIAL_SOLUTION_ROW_LENGTH = 2;
	private const int SPECIAL_SOLUTION_INDEX_PRECISION = 2;
	/// <summary>
	/// Point fields A, B and C; in expert games generateLevel draws one of them at random.
	/// </summary>
	private const int NUM_OF_POINT_FIELDS = 3;

	/// <summary>
	/// Used both as the number of tile slots reserved at the end of smTileVector for the model
	/// being rated and as the base value 50 of the merge thresholds in occupyArea.
	/// </summary>
	public const int MAX_NUM_OF_BLOCKS_ON_PLAYFIELD = 50;
	/// <summary>
	/// Number of frontier passes calculateReflectionCoefficient makes before it reports completion;
	/// each pass weights the faces seen from the previous pass's faces.
	/// </summary>
	public const int DEPTH_OF_SEARCH = 2;
	public const int GENERATOR_PRECISION = 10;
	/// <summary>
	/// Faces not yet weighted start at MIN_REFLECTION; calculateReflectionCoefficient divides its
	/// summed view angles by REFLECTION_NORM_ANGLE times the number of contributing faces.
	/// </summary>
	public const int MIN_REFLECTION = 1;
	public const int REFLECTION_NORM_ANGLE = 90;
	/// <summary>
	/// fii2Difficulty multiplies the ball's vertical travel by this reaction time before comparing
	/// it with GENERATOR_UNIT.
	/// </summary>
	public const int PLAYERS_REACTION_TIME_IN_MS = 512;


	public const int NUM_OF_COLOR_SCHEMES = 3;

	//generator states
	public const int GENERATOR_IDLE = 0;
	/// <summary>
	/// States of the update state machine, advanced at most one step per call: IDLE waits for init,
	/// START_COMPUTING picks a model, the two COMPUTING states run step by step until they report
	/// done, FINALIZE stores a point field, and END does nothing further.
	/// </summary>
	public const int GENERATOR_START_COMPUTING = 1;
	public const int GENERATOR_COMPUTING_REFLECTION_COEFFICIENTS = 2;
	public const int GENERATOR_COMPUTING_DIFFICULTY_FIELD = 3;
	public const int GENERATOR_FINALIZE_COMPUTATION = 4;
	public const int GENERATOR_END = 5;

	//block
	private const int BLOCK_STATUS_BIT = 27;
	/// <summary>
	/// Packed face entries built by encodeIndex: status at bit 27, corner in bits 24-26, type in
	/// 20-23, x in 15-19, y in 10-14, and a 10-bit reference in 0-9 that stays with the entry when
	/// smIndexes is reordered.
	/// </summary>
	private const int BLOCK_CORNER_BIT = 24;
	private const int BLOCK_TYPE_BIT = 20;
	private const int BLOCK_XPOS_BIT = 15;
	private const int BLOCK_YPOS_BIT = 10;
	private const int BLOCK_TREF_BIT = 0;
	
	//block status
	private const int BLOCK_STATUS_VISIBLE = 0;
	/// <summary>
	/// initIndexTable only creates VISIBLE entries, and both search steps skip any other status.
	/// </summary>
	private const int BLOCK_STATUS_INVISIBLE = 1;
	//block corner
	private const int BLOCK_CORNER_TL = 0;
	/// <summary>
	/// Corner flags mark the first border entry of each playfield edge; getX and getY nudge such
	/// entries by liftXCorner and liftYCorner.
	/// </summary>
	private const int BLOCK_CORNER_BL = 1;
	private const int BLOCK_CORNER_BR = 2;
	private const int BLOCK_CORNER_TR = 3;
	private const int BLOCK_CORNER_NONE = 4;
	//type
	private const int TYPE_BLOCK_UP = 0;
	/// <summary>
	/// Types 0-3 are the four faces of a model block and 4-7 the four playfield borders; they index
	/// liftX and liftY, and getX and getY place each type's segment differently.
	/// </summary>
	private const int TYPE_BLOCK_LEFT = 1;
	private const int TYPE_BLOCK_DOWN = 2;
	private const int TYPE_BLOCK_RIGHT = 3;
	private const int TYPE_BORDER_UP = 4;
	private const int TYPE_BORDER_LEFT = 5;
	private const int TYPE_BORDER_DOWN = 6;
	private const int TYPE_BORDER_RIGHT = 7;
	
	//model
	private const int MODEL_LENGTH_OFFSET = 0;
	/// <summary>
	/// smModels rows start with a four-slot header: block count, then the lower and upper
	/// performance bound (doModelSort uses their midpoint), then a fourth slot. Triples of size, x
	/// and y follow from MODEL_BLOCK_OFFSET, with y given as a playfield row. Row 0 has no blocks
	/// and belongs to point field A.
	/// </summary>
	private const int MODEL_MIN_OFFSET = 1;
	private const int MODEL_MAX_OFFSET = 2;
	private const int MODEL_CRC_OFFSET = 3;
	private const int MODEL_BLOCK_OFFSET = 4;	
	private const int MODEL_SIZE_OFFSET = 0;
	private const int MODEL_XPOS_OFFSET = 1;
	private const int MODEL_YPOS_OFFSET = 2;
	private const int MODEL_SIZEOF_BLOCK_DATA = 3;
		
	//queue
	private const int QUEUE_KEY_OFFSET = 0;
	/// <summary>
	/// smTempQueue holds key/reference pairs: the key is a model's distance from
	/// smPlayerPerformance and the reference is the model's row in smModels.
	/// </summary>
	private const int QUEUE_REF_OFFSET = 1;
	private const int QUEUE_ITEM_SIZEOF = 2;

	private static int debugX = 4;

	private static int debugY = 1;

	private static bool debugCollides = false;
	
	/// <summary>
	/// Stays true until generate has run init; update stays idle while it is set, and
	/// releaseGenerator sets it again.
	/// </summary>
	public static bool firstTime = true;
	public static bool DEBUG = false;

	//playfield
	public static int PLAYFIELD_WIDTH = GameEngine.PLAYFIELD_W;
	/// <summary>
	/// Copied from GameEngine once, when the class is initialized. GENERATION_AREA_WIDTH spans the
	/// whole playfield, while the areas themselves cover only columns 0 to 9 and are mirrored
	/// across it.
	/// </summary>
	public static int PLAYFIELD_HEIGHT = GameEngine.PLAYFIELD_H;
	public static int GENERATION_AREA_WIDTH = PLAYFIELD_WIDTH;

	//performance
	public static int smPlayerPerformance = 30000;
	/// <summary>
	/// Per-game counters: smTotalPoints sums the point value of scored tiles, smUsedPaddles counts
	/// paddles starting from 1, and smPlayedGames weights the running average of
	/// smPlayerPerformance.
	/// </summary>
	private static int smPlayedGames = 0;
	private static int smTotalPoints = 0;
	private static int smUsedPaddles = 0;

	//area division
	public static int PROBABILITY_OF_AREA_DIVISION = Tuner.PROBABILITY_OF_AREA_DIVISION;
	/// <summary>
	/// Percent thresholds compared with a 0-99 roll using &lt;=, so a value p succeeds on p+1 rolls
	/// out of 100.
	/// </summary>
	public static int PROBABILITY_OF_USING_TEMPLATES = Tuner.PROBABILITY_OF_USING_TEMPLATES;

	//area metadata
	public static int AREA_POSX_MASK = 0xff;
	/// <summary>
	/// Eight-bit masks matching the area layout; each NEG mask clears one field of a packed area
	/// word.
	/// </summary>
	public static int AREA_POSY_MASK = 0xff;
	public static int AREA_WIDTH_MASK = 0xff;
	public static int AREA_HEIGHT_MASK = 0xff;
	public static int AREA_POSX_NEG_MASK = ~(AREA_POSX_MASK << AREA_POSX_BIT);
	public static int AREA_POSY_NEG_MASK = ~(AREA_POSY_MASK << AREA_POSY_BIT);
	public static int AREA_WIDTH_NEG_MASK = ~(AREA_WIDTH_MASK << AREA_WIDTH_BIT);
	public static int AREA_HEIGHT_NEG_MASK = ~AREA_HEIGHT_MASK;

	//color schemes
	private static int PROBABILITY_COLOR_PATTERN_NORMAL = Tuner.PROBABILITY_COLOR_PATTERN_NORMAL;
	private static int PROBABILITY_COLOR_PATTERN_FLIPFLOP = Tuner.PROBABILITY_COLOR_PATTERN_FLIPFLOP;
	private static int PROBABILITY_COLOR_PATTERN_RANDOM = Tuner.PROBABILITY_COLOR_PATTERN_RANDOM;

	private static int[] smSpecialSolutionsForDiophantineEquation = new int[]{
		100, 100, 100, 100, 50, 100, 20, 90, 10, 70,
		0, 50, 0, 30, 0, 0};

	/// <summary>
	/// Scratch grid for one area, stored row by row with the area's width as stride; 64 cells cover
	/// the 8x8 maximum, and a zero entry means an empty cell.
	/// </summary>
	private static int[] smTempArray = new int[64];

	//constant values
	public static int NUM_OF_BLOCKS_ON_BORDERS = 2 * (PLAYFIELD_WIDTH + PLAYFIELD_HEIGHT);
	/// <summary>
	/// Fixed-point unit: 1024 stands for 1.0 in weights and interpolation, so &gt;&gt; 10 divides
	/// by it. Angles are in 1/1024 degree, as the 45 and 90 multiples in getArctan show.
	/// </summary>
	public static int GENERATOR_UNIT = 1024;
	public static int MAX_REFLECTION = GENERATOR_UNIT;
	public static int BLOCK_WIDTH = GameEngine.PHYSICS_BLOCK_WIDTH;
	public static int BLOCK_HEIGHT = GameEngine.PHYSICS_BLOCK_HEIGHT;
	/// <summary>
	/// Colors 0-2 are the normal schemes counted by NUM_OF_COLOR_SCHEMES; the special colors are
	/// numbered consecutively from 3.
	/// </summary>
	public static int COLOR_OF_BLOCKER_2 = 3;
	public static int COLOR_OF_BLOCKER_4 = COLOR_OF_BLOCKER_2 + 1;
	public static int COLOR_OF_UNBREAKABLE = COLOR_OF_BLOCKER_4 + 1;
	public static int COLOR_OF_KEY = COLOR_OF_UNBREAKABLE + 1;
	public static int COLOR_OF_BONUS = COLOR_OF_KEY + 1;
	/// <summary>
	/// Start of the last MAX_NUM_OF_BLOCKS_ON_PLAYFIELD slots of smTileVector, where preprocess
	/// writes the model being rated.
	/// </summary>
	private static int GENERATOR_TILE_VECTOR_OFFSET = GameEngine.MAX_NUM_OF_TILES - MAX_NUM_OF_BLOCKS_ON_PLAYFIELD;

	//mask
	private static int BLOCK_STATUS_MASK = 0x1f;
	private static int BLOCK_CORNER_MASK = 0x7;
	private static int BLOCK_TYPE_MASK = 0xf;
	private static int BLOCK_XPOS_MASK = 0x1f;
	private static int BLOCK_YPOS_MASK = 0x1f;
	private static int BLOCK_TREF_MASK = 0x3ff;

	/// <summary>
	/// Indexed by 256 times the smaller coordinate difference over the larger, so the index stays
	/// below 256; entries rise from 0 and stay below 45*GENERATOR_UNIT, the value getArctan uses
	/// for equal differences.
	/// </summary>
	public static int[] smArctan = new int[] {
		0, 229, 458, 687, 916, 1145, 1374, 1603, 1832, 2061, 2290, 2519, 2748,
		2976, 3205, 3433, 3662, 3890, 4118, 4346, 4574, 4802, 5029, 5257, 5484,
		5711, 5938, 6165, 6391, 6618, 6844, 7070, 7296, 7521, 7746, 7971, 8196,
		8421, 8645, 8869, 9093, 9317, 9540, 9763, 9986, 10208, 10431, 10652, 10874,
		11095, 11316, 11537, 11757, 11977, 12197, 12416, 12635, 12853, 13071, 13289, 13507, 
		13724, 13940, 14157, 14373, 14588, 14803, 15018, 15232, 15446, 15660, 15873, 16085, 
		16297, 16509, 16720, 16931, 17142, 17352, 17561, 17770, 17979, 18187, 18394, 18601, 
		18808, 19014, 19220, 19425, 19630, 19834, 20038, 20241, 20444, 20646, 20848, 21049, 
		21250, 21450, 21649, 21848, 22047, 22245, 22443, 22640, 22836, 23032, 23227, 23422, 
		23616, 23810, 24003, 24196, 24388, 24580, 24771, 24961, 25151, 25340, 25529, 25717, 
		25905, 26092, 26278, 26464, 26649, 26834, 27018, 27202, 27385, 27568, 27750, 27931, 
		28112, 28292, 28471, 28650, 28829, 29007, 29184, 29361, 29537, 29712, 29887, 30062, 
		30236, 30409, 30582, 30754, 30925, 31096, 31266, 31436, 31605, 31774, 31942, 32109, 
		32276, 32442, 32608, 32773, 32938, 33101, 33265, 33428, 33590, 33751, 33913, 34073, 
		34233, 34392, 34551, 34709, 34867, 35024, 35180, 35336, 35492, 35646, 35801, 35954, 
		36107, 36260, 36412, 36563, 36714, 36864, 37014, 37163, 37312, 37460, 37607, 37754, 
		37901, 38047, 38192, 38337, 38481, 38624, 38768, 38910, 39052, 39194, 39335, 39475, 
		39615, 39754, 39893, 40032, 40169, 40307, 40443, 40580, 40715, 40850, 40985, 41119, 
		41253, 41386, 41519, 41651, 41782, 41913, 42044, 42174, 42303, 42432, 42561, 42689, 
		42817, 42944, 43070, 43196, 43322, 43447, 43572, 43696, 43819, 43943, 44065, 44188, 
		44309, 44431, 44551, 44672, 44792, 44911, 45030, 45148, 45266, 45384, 45501, 45618, 
		45734, 45849, 45965};
	/// <summary>
	/// One-pixel offsets by type: faces (0-3) move outward from their block and borders (4-7) move
	/// into the playfield; the corner tables add a further nudge by corner flag, zero for
	/// BLOCK_CORNER_NONE.
	/// </summary>
	private static int[] liftX = new int[]{0, -1, 0, 1, 0, 1, 0, -1};
	private static int[] liftY = new int[]{-1, 0, 1, 0, 1, 0, -1, 0};
	private static int[] liftXCorner = new int[]{0, 1, 0, -1, 0};
	private static int[] liftYCorner = new int[]{1, 0, -1, 0, 0};

	//area parameters
	private static int colorParm = 0;
	/// <summary>
	/// Per-level color mode set by generateLevel: colorFlip shifts the mirrored copy of plain
	/// bricks by colorParm, unicolor paints the whole level with colorParm, and unicolorArea draws
	/// a new colorParm for each area.
	/// </summary>
	private static bool colorFlip = false;
	private static bool unicolor = false;
	private static bool unicolorArea = false;
	public static int smMinPoints = 0;
	public static int smMaxPoints = 0;
	private static int totNumOfTiles = 0;
	/// <summary>
	/// Results of the last occupyArea call, read by generateLevel: the number of tiles written to
	/// smTileVector and the budget points they cost.
	/// </summary>
	private static int numOfTilesInArea = 0;
	private static int numOfOccupiedPositionsInArea = 0;
	private static int numOfDifficultyPointsInArea = 0;
	/// <summary>
	/// Reset at the start of every level; occupyArea places at most one key or bonus per area, and
	/// generateLevel keeps visiting areas until both are placed when they are wanted.
	/// </summary>
	private static bool keyBrickAdded = false;
	private static bool bonusBrickAdded = false;

	//area transformation
	private static int[] smAreas;
	private static int[] smTempBlocks;

	//difficuty field computation
	private static bool smComputingPointFieldB; //true->point field B; false->point field C
	/// <summary>
	/// Model rows the three point fields were computed for, with A fixed at model 0, which has no
	/// blocks; -1 marks a field that is not available, and generateLevel never picks one.
	/// </summary>
	private static int smPointFieldIndexA = 0; //playfield
	private static int smPointFieldIndexB = 1; //first point field
	private static int smPointFieldIndexC = -1; //second point field
	/// <summary>
	/// Point value of each generation-area cell, rows top to bottom; occupyArea prices bricks with
	/// these values, and a 0 entry becomes an unbreakable tile.
	/// </summary>
	public static int[][] smPointFieldA = new int[][]{
		new int[]{1925,1931,1927,1927,1927,1921,1914,1914,1910,1904,1898,1896,1890,1883,1883,1877,1870,1862,1858,1853},
		new int[]{1896,1892,1901,1907,1916,1916,1918,1923,1925,1932,1932,1934,1942,1945,1951,1953,1955,1955,1955,1957},
		new int[]{1819,1814,1817,1822,1826,1824,1827,1821,1819,1821,1821,1824,1824,1827,1826,1827,1827,1822,1819,1817},
		new int[]{1838,1828,1833,1835,1835,1835,1833,1827,1828,1832,1832,1828,1832,1835,1836,1839,1841,1838,1833,1835},
		new int[]{1864,1858,1853,1853,1852,1846,1838,1834,1828,1822,1819,1819,1819,1818,1821,1821,1817,1814,1812,1815},
		new int[]{1814,1903,1901,1900,1896,1896,1891,1891,1887,1889,1893,1894,1904,1911,1921,1928,1938,1947,1954,1851},
		new int[]{1915,1892,1883,1876,1867,1853,1844,1842,1836,1837,1835,1833,1842,1844,1853,1863,1873,1881,1890,1901},
		new int[]{2156,2124,2112,2093,2076,2062,2049,2040,2034,2026,2028,2034,2039,2048,2060,2076,2093,2108,2121,2136}};
	/// <summary>
	/// Starting contents for model 1, the model smPointFieldIndexB names at start; update
	/// overwrites it when it recomputes field B.
	/// </summary>
	public static int[][] smPointFieldB = new int[][]{
		new int[]{2151,1908,1992,2065,2140,2204,2153,1910,1822,   0,   0,1780,1909,2153,2204,2147,2072,1996,1914,2147},
		new int[]{1800,2131,1890,1974,2019,2062,2115,2104,2075, 15692, 14485,2149,2143,2125,2051,1987,1934,1846,2073,1752},
		new int[]{1758,1694,1722,1777,1858,1821,1902,1941,1908,   0,   0,1850,1930,1897,1837,1882,1813,1763,1741,1796},
		new int[]{1674,1662,1606,1646,1713,1717,1849,2000,2086, 9323, 9257,2086,2001,1858,1720,1711,1643,1604,1661,1664},
		new int[]{1907,1784,1748,1684,1661,1697,1848,1939,2142,   0,   0,2147,1936,1848,1701,1665,1687,1744,1780,1893},
		new int[]{2092,2032,1951,1900,1852,1746,1783,2011,2436, 7955, 7912,2560,2006,1779,1739,1843,1891,1939,2017,2064},
		new int[]{2748,2608,2533,2467,2357,2255,2163,2772,3842,   0,   0,3787,2778,2172,2268,2376,2497,2570,2651,2773},
		new int[]{6498,6240,6016,5812,5602,5346,5167,5010,4936, 1395, 1395,4936,5012,5165,5338,5590,5794,5995,6210,6425}};
	/// <summary>
	/// Allocated empty by init and filled by update before smPointFieldIndexC stops being -1.
	/// </summary>
	public static int[][] smPointFieldC;

	//template templates
	//2x4
	public static int[] smTemplates2x4 = new int[]{
		6,4,1,8,564133920,564133921,563085314,563085315,
		4,1,15,564133888,564133889,564133922,564133923,
		4,1,22,564133920,564133889,564133922,564133891,
		4,1,29,563085312,563085345,563085314,563085347,
		3,1,35,1099956224,564133922,564133891,
		2,1,1,1099956225,1099956227};
	//4x2
	public static int[] smTemplates4x2 = new int[]{
		4,2,1,6,1101004800,1101004865,
		2,1,11,1101004864,1101004801,
		4,1,18,563085312,563085376,563085345,563085409,
		2,1,1,1101004801,1101004865};
	//4x4
	public static int[] smTemplates4x4 = new int[]{
		11,4,1,8,563085312,563085408,563085315,563085411,
		4,1,15,563085313,564133953,563085346,564133986,
		5,1,23,563085312,563085408,1637875745,563085315,563085411,
		4,1,30,1637875712,1636827200,1637875714,1636827202,
		2,1,35,1636827200,1636827138,
		2,1,40,1637875712,1637875778,
		4,1,47,1099956288,1099956225,1099956290,1099956227,
		4,1,54,1101004800,1101004865,1101004802,1101004867,
		4,1,61,1101004800,1101004864,1101004802,1101004866,
		4,1,68,1101004800,564133984,564133891,1101004867,
		4,1,1,564133888,1101004864,1101004803,564133987};
	//6x6
	public static int[] smTemplates6x6 = new int[]{
		26,4,1,8,1637875776,1637875714,1637875842,1637875780,
		5,1,16,1637875712,1637875840,1637875778,1637875716,1637875844,
		7,1,26,1099956288,1099956225,1099956353,1637875778,1099956228,1099956356,1099956293,
		7,1,36,1636827200,1099956225,1099956353,1101004804,1101004932,564133893,564134053,
		16,1,55,1101004800,1101004864,1101004928,564133889,564134049,564133890,564134050,564133891,
		        564133955,564134051,564133892,564133956,564134052,1101004805,564133957,564134053,
		10,1,68,1101004832,1101004896,564133921,564134017,1099956227,1099956355,563085348,563085444,563085349,563085445,
		8,1,79,1101004800,1101004864,1637875840,564133889,564133890,564133891,1637875716,1101004933,
		18,1,100,564133889,564133921,564133953,564133985,564134017,564134049,
		          564133891,564133923,564133955,564133987,564134019,564134051,
		          563085317,563085349,563085381,563085413,563085445,563085477,
		12,1,115,564133888,563085408,564133921,563085441,564133954,563085474,
		          563085315,564133987,563085348,564134020,563085381,564134053,
		8,2,126,1110443008,1110443072,1637875840,573572097,573572098,573572099,1637875716,1101004933,
		18,2,147,573572128,573572192,573572256,573572129,573572193,573572257,
		          573572130,573572194,573572258,573572131,573572195,573572259,
		          573572132,573572196,573572260,573572133,573572197,573572261,
		18,2,168,564133920,573572192,564134048,573572129,564133985,573572257,
		          564133922,573572194,564134050,573572131,564133987,573572259,
		          564133924,573572196,564134052,573572133,564133989,573572261,
		12,2,183,573572160,564134048,573572129,564134017,573572098,564133986,
		          564133955,573572259,564133924,573572228,564133893,573572197,
		7,2,193,1110443072,1110443009,1110443137,1637875778,1110443012,1110443140,1110443077,
		8,2,204,1110443008,1110443136,1101004865,1647313922,1647314050,1101004868,1110443013,1110443141,
		16,2,223,1110443008,1110443072,1110443136,573572097,573572257,573572098,573572258,573572099,
		          573572163,573572259,573572100,573572164,573572260,1110443013,573572165,573572261,
		10,3,236,1119882272,1119882336,573572129,573572225,1119882243,1119882371,573572132,573572228,573572133,573572229,
		8,3,247,1119882240,1119882304,1656753280,583011329,583011330,583011331,1656753156,1119882373,
		8,3,258,1110443008,1110443072,1656753280,573572097,573572098,573572099,1656753156,1110443141,
		18,3,279,564133889,564133921,564133953,564133985,564134017,564134049,
		          564133891,573572131,564133955,573572195,564134019,573572259,
		          583011333,564133925,583011397,564133989,583011461,564134053,
		18,3,300,573572096,573572128,573572160,573572192,573572224,573572256,
		          583011330,583011362,583011394,583011426,583011458,583011490,
		          573572100,573572132,573572164,573572196,573572228,573572260,
		18,3,321,583011329,583011361,583011393,583011425,583011457,583011489,
		          573572099,573572131,573572163,573572195,573572227,573572259,
		          583011333,583011365,583011397,583011429,583011461,583011493,
		18,3,342,583011328,583011392,583011456,583011329,583011393,583011457,
		          583011330,583011394,583011458,583011331,583011395,583011459,
		          583011332,583011396,583011460,583011333,583011397,583011461,
		12,3,357,573572096,583011424,573572129,583011457,573572162,583011490,
		          583011331,573572195,583011364,573572228,583011397,573572261,
		7,3,367,1110443072,1110443009,1110443137,1656753218,1110443012,1110443140,1110443077,
		16,3,1,1119882240,1119882304,1119882368,583011329,583011489,583011330,583011490,583011331,
		        583011395,583011491,583011332,583011396,583011492,1119882245,583011397,583011493
		};
	//6x2
	public static int[] smTemplates6x2 = new int[]{
		4,2,1,6,1637875712,1637875840,
		6,1,15,563085344,563085408,563085472,563085313,563085377,563085441,
		3,1,21,1099956288,1099956225,1099956353,
		3,1,1,1099956224,1099956352,1099956289};
	//4x6
	public static int[] smTemplates4x6 = new int[]{
		19,12,1,16,564133888,564133984,564133889,564133985,564133890,564133986,564133891,564133987,564133892,564133988,564133893,564133989,
		6,1,25,1101004800,1101004801,1101004802,1101004803,1101004804,1101004805,
		6,1,34,1101004800,1101004801,1101004865,1101004804,1101004868,1101004805,
		6,1,43,1101004864,1101004801,1101004865,1101004804,1101004868,1101004869,
		6,1,52,1101004864,1101004865,1101004866,1101004867,1101004868,1101004869,
		3,1,58,1637875712,1637875714,1637875716,
		3,1,64,1637875776,1637875778,1637875780,
		12,2,79,564133888,573572192,573572097,564133985,564133890,573572194,573572099,564133987,564133892,573572196,573572101,564133989,
		6,2,88,1101004800,1101004801,1110443010,1110443011,1101004804,1101004805,
		6,2,97,1101004864,1101004865,1110443074,1110443075,1101004868,1101004869,
		6,2,106,1101004800,1110443009,1110443073,1110443012,1110443076,1101004805,
		6,2,115,1101004864,1110443009,1110443073,1110443012,1110443076,1101004869,
		3,2,121,1647313920,1637875714,1647313924,
		3,2,127,1647313984,1637875778,1647313988,
		12,3,142,564133888,583011424,583011329,564133985,564133890,583011426,583011331,564133987,564133892,583011428,583011333,564133989,
		6,3,151,1101004800,1110443009,1119882242,1119882243,1110443012,1101004805,
		6,3,160,1101004864,1110443073,1119882306,1119882307,1110443076,1101004869,
		3,3,166,1656753152,1637875714,1656753156,
		3,3,1,1656753216,1637875778,1656753220
		};
	//4x8
	public static int[] smTemplates4x8 = new int[]{
		19,16,1,20,564133888,564133984,564133889,564133985,564133890,564133986,564133891,564133987,564133892,564133988,564133893,564133989,564133894,564133990,564133895,564133991,
		8,1,31,1101004800,1101004801,1101004802,1101004803,1101004804,1101004805,1101004806,1101004807,
		8,1,42,1101004800,1101004801,1101004802,1101004866,1101004805,1101004869,1101004806,1101004807,
		8,1,53,1101004864,1101004865,1101004802,1101004866,1101004805,1101004869,1101004870,1101004871,
		8,1,64,1101004864,1101004865,1101004866,1101004867,1101004868,1101004869,1101004870,1101004871,
		4,1,71,1637875712,1637875714,1637875716,1637875718,
		4,1,78,1637875776,1637875778,1637875780,1637875782,
		16,2,97,564133888,573572192,573572097,564133985,564133890,573572194,573572099,564133987,564133892,573572196,573572101,564133989,564133894,573572198,573572103,564133991,
		8,2,108,1101004800,1101004801,1101004802,1110443011,1110443012,1101004805,1101004806,1101004807,
		8,2,119,1101004864,1101004865,1101004866,1110443075,1110443076,1101004869,1101004870,1101004871,
		8,2,130,1101004800,1101004801,1110443010,1110443074,1110443013,1110443077,1101004806,1101004807,
		8,2,141,1101004864,1101004865,1110443010,1110443074,1110443013,1110443077,1101004870,1101004871,
		4,2,148,1647313920,1637875714,1637875716,1647313926,
		4,2,155,1647313984,1637875778,1637875780,1647313990,
		16,3,174,564133888,583011424,583011329,564133985,564133890,583011426,583011331,564133987,564133892,583011428,583011333,564133989,564133894,583011430,583011335,564133991,
		8,3,185,1101004800,1101004801,1110443010,1119882243,1119882244,1110443013,1101004806,1101004807,
		8,3,196,1101004864,1101004865,1110443074,1119882307,1119882308,1110443077,1101004870,1101004871,
		4,3,203,1656753152,1637875714,1637875716,1656753158,
		4,3,1,1656753216,1637875778,1637875780,1656753222
		};
	/// <summary>
	/// Per-template color pattern for each channel, and the alternating flags getColorR, getColorG
	/// and getColorB toggle on every call; the flags are never reset, so they carry over from one
	/// template to the next.
	/// </summary>
	private static int smColorPatternR;
	private static int smColorPatternG;
	private static int smColorPatternB;
	private static bool smColorFlipflopR;
	private static bool smColorFlipflopG;
	private static bool smColorFlipflopB;
	

	//search state
	public static int smGeneratorState = GENERATOR_IDLE;
	/// <summary>
	/// Search cursors for calculateReflectionCoefficient: [smIndexA, smIndexB) is the current
	/// frontier, smBlockIndex is the next entry to rate, and smFreeIndex ends the entries already
	/// weighted for the next frontier.
	/// </summary>
	private static int smFreeIndex = 0; //delimiter in smIndexes
	private static int smDepthIndex = 0;
	private static int smBlockIndex = 0;
	private static int smIndexA = 0; //start index for reflection coeff. calculus
	private static int smIndexB = 0; //end index for reflection coeff. calculus
	/// <summary>
	/// Cell cursor of measureDifficulty, in generation-area rows and columns.
	/// </summary>
	private static int smRowIndex = 0;
	private static int smColumnIndex = 0;
	/// <summary>
	/// Outputs of calculateViewAngle, valid only after it returns true.
	/// </summary>
	private static int smViewAngle = 0;
	private static int smAbsAngle = 0;
	/// <summary>
	/// Number of valid entries in smIndexes: all border entries plus four faces per block of the
	/// model under calculation.
	/// </summary>
	public static int smNumOfIndexes = 0;

	//corner points for difficulty field calculus
	private static int[] smBlockCornerPoints;
	/// <summary>
	/// Indexed [yIndex][xIndex] by where a cell lies relative to a face (2 before it, 1 level with
	/// it, 0 after it); each pair names the two smBlockCornerPoints entries (0 top-left, 2
	/// bottom-left, 4 bottom-right, 6 top-right) that form the cell's outline as seen from that
	/// face.
	/// </summary>
	private static int[][][] smCornerPointIndexes = new int[][][]{
		new int[][]{new int[]{2, 6}, new int[]{0, 6}, new int[]{0, 4}},
		new int[][]{new int[]{0, 2}, new int[]{0, 0}, new int[]{6, 4}},
		new int[][]{new int[]{0, 4}, new int[]{2, 4}, new int[]{2, 6}}};
	/// <summary>
	/// Holds NUM_OF_BLOCKS_ON_BORDERS border entries plus 200 slots, four faces for each of up to
	/// 50 model blocks; smWeights is indexed by each entry's reference, which equals its starting
	/// slot.
	/// </summary>
	private static int[] smIndexes = new int[NUM_OF_BLOCKS_ON_BORDERS+200];
	private static int[] smWeights = new int[NUM_OF_BLOCKS_ON_BORDERS+200];
	/// <summary>
	/// Per-cell results of measureDifficulty: packed angles at first, then the final point values
	/// once fii2Difficulty has run.
	/// </summary>
	private static int[][] smDifficultyPoints;

	//models
	public static int[][] smModels = new int[][]{
		new int[]{0, 20000, 60000, 0},//metadata
		new int[]{8, 30000, 80000, 0,//metadata
			1, GENERATION_AREA_WIDTH/2-1, 3, 1, GENERATION_AREA_WIDTH/2, 3,
			1, GENERATION_AREA_WIDTH/2-1, 5, 1, GENERATION_AREA_WIDTH/2, 5,
			1, GENERATION_AREA_WIDTH/2-1, 7, 1, GENERATION_AREA_WIDTH/2, 7,
			1, GENERATION_AREA_WIDTH/2-1, 9, 1, GENERATION_AREA_WIDTH/2, 9
			},
		new int[]{16, 40000, 90000, 0,//metadata
			1, GENERATION_AREA_WIDTH/2-8, 5, 1, GENERATION_AREA_WIDTH/2-3, 5, 1, GENERATION_AREA_WIDTH/2+2, 5, 1, GENERATION_AREA_WIDTH/2+7, 5,
			1, GENERATION_AREA_WIDTH/2-8, 6, 1, GENERATION_AREA_WIDTH/2-3, 6, 1, GENERATION_AREA_WIDTH/2+2, 6, 1, GENERATION_AREA_WIDTH/2+7, 6,
			1, GENERATION_AREA_WIDTH/2-8, 7, 1, GENERATION_AREA_WIDTH/2-3, 7, 1, GENERATION_AREA_WIDTH/2+2, 7, 1, GENERATION_AREA_WIDTH/2+7, 7,
			1, GENERATION_AREA_WIDTH/2-8, 8, 1, GENERATION_AREA_WIDTH/2-3, 8, 1, GENERATION_AREA_WIDTH/2+2, 8, 1, GENERATION_AREA_WIDTH/2+7, 8
			},
		new int[]{12, 50000, 110000, 0,//metadata
			1, GENERATION_AREA_WIDTH/2-3, 6, 1, GENERATION_AREA_WIDTH/2-2, 6, 1, GENERATION_AREA_WIDTH/2-1, 6,
			1, GENERATION_AREA_WIDTH/2, 6, 1, GENERATION_AREA_WIDTH/2+1, 6, 1, GENERATION_AREA_WIDTH/2+2, 6,
			1, GENERATION_AREA_WIDTH/2-3, 7, 1, GENERATION_AREA_WIDTH/2-2, 7, 1, GENERATION_AREA_WIDTH/2-1, 7,
			1, GENERATION_AREA_WIDTH/2, 7, 1, GENERATION_AREA_WIDTH/2+1, 7, 1, GENERATION_AREA_WIDTH/2+2, 7
			},
		new int[]{12, 60000, 120000, 0,//metadata
			1, GENERATION_AREA_WIDTH/2-1, 4, 1, GENERATION_AREA_WIDTH/2, 4,
			1, GENERATION_AREA_WIDTH/2-4, 6, 1, GENERATION_AREA_WIDTH/2-3, 6, 1, GENERATION_AREA_WIDTH/2+2, 6, 1, GENERATION_AREA_WIDTH/2+3, 6,
			1, GENERATION_AREA_WIDTH/2-4, 7, 1, GENERATION_AREA_WIDTH/2-3, 7, 1, GENERATION_AREA_WIDTH/2+2, 7, 1, GENERATION_AREA_WIDTH/2+3, 7,
			1, GENERATION_AREA_WIDTH/2-1, 9, 1, GENERATION_AREA_WIDTH/2, 9
			},
		new int[]{18, 80000, 150000, 0,//metadata
			1, GENERATION_AREA_WIDTH/2-4, 4, 1, GENERATION_AREA_WIDTH/2-3, 4, 1, GENERATION_AREA_WIDTH/2+2, 4, 1, GENERATION_AREA_WIDTH/2+3, 4,
			1, GENERATION_AREA_WIDTH/2-8, 5, 1, GENERATION_AREA_WIDTH/2+7, 5, 1, GENERATION_AREA_WIDTH/2-1, 5, 1, GENERATION_AREA_WIDTH/2, 5,
			1, GENERATION_AREA_WIDTH/2-8, 6, 1, GENERATION_AREA_WIDTH/2+7, 6,
			1, GENERATION_AREA_WIDTH/2-1, 7, 1, GENERATION_AREA_WIDTH/2, 7, 1, GENERATION_AREA_WIDTH/2-8, 7, 1, GENERATION_AREA_WIDTH/2+7, 7,
			1, GENERATION_AREA_WIDTH/2-4, 9, 1, GENERATION_AREA_WIDTH/2-3, 9, 1, GENERATION_AREA_WIDTH/2+2, 9, 1, GENERATION_AREA_WIDTH/2+3, 9
			},
		new int[]{20, 100000, 200000, 0,//metadata
			1, GENERATION_AREA_WIDTH/2-5, 4, 1, GENERATION_AREA_WIDTH/2-4, 4, 1, GENERATION_AREA_WIDTH/2+3, 4, 1, GENERATION_AREA_WIDTH/2+4, 4,
			1, GENERATION_AREA_WIDTH/2-3, 5, 1, GENERATION_AREA_WIDTH/2-2, 5, 1, GENERATION_AREA_WIDTH/2+1, 5, 1, GENERATION_AREA_WIDTH/2+2, 5,
			1, GENERATION_AREA_WIDTH/2-1, 6, 1, GENERATION_AREA_WIDTH/2, 6,
			1, GENERATION_AREA_WIDTH/2-1, 7, 1, GENERATION_AREA_WIDTH/2, 7,
			1, GENERATION_AREA_WIDTH/2-3, 8, 1, GENERATION_AREA_WIDTH/2-2, 8, 1, GENERATION_AREA_WIDTH/2+1, 8, 1, GENERATION_AREA_WIDTH/2+2, 8,
			1, GENERATION_AREA_WIDTH/2-5, 9, 1, GENERATION_AREA_WIDTH/2-4, 9, 1, GENERATION_AREA_WIDTH/2+3, 9, 1, GENERATION_AREA_WIDTH/2+4, 9
			},
		new int[]{12, 150000, 300000, 0,//metadata
			1, GENERATION_AREA_WIDTH/2-8, 9, 1, GENERATION_AREA_WIDTH/2-7, 9, 1, GENERATION_AREA_WIDTH/2-6, 9, 1, GENERATION_AREA_WIDTH/2-5, 9,
			1, GENERATION_AREA_WIDTH/2-2, 9, 1, GENERATION_AREA_WIDTH/2-1, 9, 1, GENERATION_AREA_WIDTH/2, 9, 1, GENERATION_AREA_WIDTH/2+1, 9,
			1, GENERATION_AREA_WIDTH/2+4, 9, 1, GENERATION_AREA_WIDTH/2+5, 9, 1, GENERATION_AREA_WIDTH/2+6, 9, 1, GENERATION_AREA_WIDTH/2+7, 9
			},
		};
	/// <summary>
	/// The model whose blocks generateLevel appends as unbreakable tiles for the level being built.
	/// </summary>
	public static int[] smCurrModel = smModels[0];
	/// <summary>
	/// The smModels row that update is currently rating, and that row's array; preprocess runs for
	/// it on every update call while the state is active.
	/// </summary>
	public static int smModelUnderCalculationIndex = 0;
	public static int[] smModelUnderCalculationRef = null;

	//temporary queue for ordering models
	private static int[] smTempQueue;

	/// <summary>
	/// Allocates the scratch arrays and point field C that releaseGenerator drops; generate calls
	/// it while firstTime is set. smTempQueue gets one pair for every model except row 0.
	/// </summary>
	public static void init() {

		smAreas = new int[MAX_NUM_OF_AREAS];
		smTempBlocks = new int[MAX_NUM_OF_BLOCKS_IN_TRANSFORMATION_AREA];
		smDifficultyPoints = allocateField(GENERATION_AREA_HEIGHT, GENERATION_AREA_WIDTH);
		smBlockCornerPoints = new int[8];
		smTempQueue = new int[2*(smModels.Length-1)];
		smPointFieldC = allocateField(GENERATION_AREA_HEIGHT, GENERATION_AREA_WIDTH);
	}

	/// <summary>
	/// Returns a jagged array of a_rows rows by a_columns columns, all zero.
	/// </summary>
	private static int[][] allocateField(int a_rows, int a_columns) {
		int[][] field = new int[a_rows][];
		for(int i = 0; i < a_rows; i++) {
			field[i] = new int[a_columns];
		}
		return field;
	}
	
	//statistics
	public static void initStatistics() {
		// Paddles start at 1, so updatePerformance never divides smTotalPoints by zero.
		smTotalPoints = 0;
		smUsedPaddles = 1;
	}

	//statistics
	public static void updateStatistics() {
		smUsedPaddles++;
	}

	//statistics
	public static void updateStatistics(int a_model, int a_size, int a_type, int a_x, int a_y) {

		// a_model follows the numbering generateLevel stores as the layer's model (0 A, 1 B, 2 C),
		// and any other value adds nothing. a_y is a playfield row, so GENERATION_AREA_OFFSET_Y is
		// taken off to get the point-field row, and the tile's points come from getPoints.
		int[][] pointField = null;

		if(a_model == 0) {
			pointField = smPointFieldA;
		}
		else if(a_model == 1) {
			pointField = smPointFieldB;
		}
		else if(a_model == 2) {
			pointField = smPointFieldC;
		}
		else {
			return;
		}

		smTotalPoints += getPoints(pointField, a_size, a_type, 0, 0, a_x, a_y-GENERATION_AREA_OFFSET_Y);
	}

	//statistics
	public static void updatePerformance() {

		// Every listed setting falls through to the same two lines, so the clamp window is always
		// the Tuner easy percentages of the current performance.
		int thresholdMin = 0, thresholdMax = 0;
		int newPerformance;

		smPlayedGames++;
		
		switch(ElneNia.sm_difficulty)
		{
		case ElneNia.GAME_DIFFICULTY_EASY:
				
		case ElneNia.GAME_DIFFICULTY_MEDIUM:
				
		case ElneNia.GAME_DIFFICULTY_HARD:
				
		case ElneNia.GAME_DIFFICULTY_EXPERT:
				thresholdMin = Tuner.EASY_THRESHOLD_MIN_VALUE * smPlayerPerformance/100;
				thresholdMax = Tuner.EASY_THRESHOLD_MAX_VALUE * smPlayerPerformance/100;
				break;
		}
		
		Debugger.verbose("threshold min "+thresholdMin);
		Debugger.verbose("threshold max "+thresholdMax);

		// Average points per paddle in this game, before clamping.
		newPerformance = smTotalPoints/smUsedPaddles;

		Debugger.verbose("old performance was "+smPlayerPerformance+" and the current performance was "+newPerformance);

		if(newPerformance <= thresholdMin) {
			newPerformance = thresholdMin;
		}
		else if(newPerformance >= thresholdMax) {
			newPerformance = thresholdMax;
		}

		// smPlayedGames has already been incremented, so the old value weighs n and the new one 1:
		// with n 1, 30000 and 60000 give 45000. The result is then kept between 30000 and 3000000.
		smPlayerPerformance = (smPlayerPerformance*smPlayedGames+newPerformance)/(smPlayedGames+1);
		smPlayerPerformance = Math.max(30000, Math.min(3000000, smPlayerPerformance));
		
		Debugger.verbose("new performance is "+smPlayerPerformance);
	}
	
	//difficulty
	public static int getDifficulty() {

		int difficulty = 0;
		int thresholdMinPerformance = 0, thresholdMaxPerformance = 0, thresholdMinLevel = 0, thresholdMaxLevel = 0;

		switch(ElneNia.sm_difficulty)
		{
			case ElneNia.GAME_DIFFICULTY_EASY:
				thresholdMinPerformance = Tuner.EASY_MIN_VALUE;
				thresholdMaxPerformance = Tuner.EASY_MAX_VALUE;
				thresholdMinLevel = 30000;
				thresholdMaxLevel = 45000;
				break;
				
			case ElneNia.GAME_DIFFICULTY_MEDIUM:
				thresholdMinPerformance = Tuner.MEDIUM_MIN_VALUE;
				thresholdMaxPerformance = Tuner.MEDIUM_MAX_VALUE;
				thresholdMinLevel = 40000;
				thresholdMaxLevel = 60000;
				break;
				
			case ElneNia.GAME_DIFFICULTY_HARD:
				thresholdMinPerformance = Tuner.HARD_MIN_VALUE;
				thresholdMaxPerformance = Tuner.HARD_MAX_VALUE;
				thresholdMinLevel = 50000;
				thresholdMaxLevel = 100000;
				break;
				
			case ElneNia.GAME_DIFFICULTY_EXPERT:
				thresholdMinPerformance = Tuner.EXPERT_MIN_VALUE;
				thresholdMaxPerformance = Tuner.EXPERT_MAX_VALUE;
				thresholdMinLevel = 80000;
				thresholdMaxLevel = Tuner.EXPERT_LEVEL_MAX_VALUE;
				break;
		}
		
		// Maps smPlayerPerformance linearly from the setting's Tuner performance range onto its
		// level range, then clamps it; on easy, a performance halfway through the range gives
		// 30000 + 15000/2 = 37500.
		difficulty = (thresholdMaxLevel-thresholdMinLevel)*(smPlayerPerformance-thresholdMinPerformance)/(thresholdMaxPerformance-thresholdMinPerformance)+thresholdMinLevel;
		difficulty = Math.max(thresholdMinLevel, Math.min(thresholdMaxLevel, difficulty));
		
		Debugger.verbose("getDifficulty() == "+difficulty);

		return difficulty;
	}

	//generation main process
	public static int generate(int a_index, int a_offset, int a_difficulty, bool a_bonusBrick) {

		// Runs init on the first call, and on the first call after releaseGenerator.
		if(firstTime) {
			init();
			firstTime = false;
		}
		
		return generateLevel(a_difficulty, a_index, a_offset, a_bonusBrick);
	}

	//generation routine chain II
	public static int generateLevel(int a_difficulty, int a_index, int a_offset, bool a_bonusBrick) {

		int[][] pointField = null;

		// These flags are per level; occupyArea sets them when it places the key and bonus bricks.
		keyBrickAdded = false;
		bonusBrickAdded = false;

		int numOfAreas = 0;

		// Splits a 10-column block of GENERATION_AREA_HEIGHT rows at the origin, clipped at column
		// 10; occupyArea mirrors every tile, so only these columns are generated directly. The
		// shuffle then changes the order in which areas draw on the budget, and which areas count
		// as last and second to last for the key and bonus.
		numOfAreas = doAreaDivision(0, 0, 0, 10, GENERATION_AREA_HEIGHT, 10);
		doAreaPermutation(numOfAreas);
		
		int difficultyEfficence = 0;

		int pfIndex = -1;

		// Draws fields until one has an index other than -1; field A's index is 0 and is never
		// changed here, so the loop ends even when B and C are unavailable. difficultyEfficence
		// records which field was used, for the layer metadata.
		if(ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_EXPERT) {
			while(pfIndex == -1) {

				int modelCase = Math.abs(GameEngine.smRand.nextInt())%NUM_OF_POINT_FIELDS;
				switch(modelCase){
					case 0:
						difficultyEfficence = 0;
						pfIndex = smPointFieldIndexA;
						pointField = smPointFieldA;
						break;
					case 1:
						difficultyEfficence = 1;
						pfIndex = smPointFieldIndexB;
						pointField = smPointFieldB;
						break;
					case 2:
						difficultyEfficence = 2;
						pfIndex = smPointFieldIndexC;
						pointField = smPointFieldC;
						break;
				}
			}
			smCurrModel = smModels[pfIndex];
		}
		else {
			smCurrModel = smModels[smPointFieldIndexA];
			pointField = smPointFieldA;
		}

		// Bounds of the difficulty scale behind occupyArea's merge thresholds; smMaxPoints is
		// twice the sum of the chosen point field (4 * sum / 2).
		smMinPoints = 30000;
		smMaxPoints = 4 * sumOfPoints(pointField)/2;

		colorParm = 0;
		colorFlip = false;
		unicolor = false;
		unicolorArea = false;

		// One roll of 0-99 picks at most one color mode; the Tuner thresholds are checked in
		// order, so each mode gets the rolls between the previous threshold and its own.
		int difficultyOscillator = Math.abs(GameEngine.smRand.nextInt()) % 100;
		if(difficultyOscillator < Tuner.PROBABILITY_FOR_COLOR_FLIP) {
			colorFlip = true;
			colorParm = 1;
		}
		else if(difficultyOscillator < Tuner.PROBABILITY_FOR_UNICOLOR) {
			unicolor = true;
			colorParm = Math.abs(GameEngine.smRand.nextInt())%NUM_OF_COLOR_SCHEMES;
		}
		else if(difficultyOscillator < Tuner.PROBABILITY_FOR_UNICOLOR_AREA) {
			unicolorArea = true;
		}

		int numOfAdders = 0;
		int adders = 0;
		// widthSnake starts at half the generation-area cell count and drops by each visited
		// area's size, and difficultyPerPoint spreads the remaining budget over it. E.g. a
		// difficulty of 40000 over 80 positions gives 500 per cell, so a 4x2 area gets minBudget
		// 4000 and maxBudget 4000 + 400 + 1 = 4401.
		int widthSnake = GENERATION_AREA_WIDTH*GENERATION_AREA_HEIGHT/2;
		int difficultyPerPoint = a_difficulty/widthSnake;
		int budget = a_difficulty;
		totNumOfTiles = 0;//number of tiles

		for(int i = 0; i < numOfAreas; i++) {
			int width = getAreaWidth(smAreas[i]);
			int height = getAreaHeight(smAreas[i]);

			int minBudget = Math.max(0, width*height*difficultyPerPoint);
			// maxBudget is 10 percent above minBudget plus 1, so it always exceeds minBudget and
			// occupyArea's modulo by their difference never divides by zero.
			int maxBudget = minBudget+10*minBudget/100 + 1;
			
			// Areas are filled while budget remains, and after it runs out they are still filled
			// until the key brick, and the bonus brick when asked for, have been placed; all other
			// areas stay empty.
			if(budget > 0 || !keyBrickAdded || (a_bonusBrick && !bonusBrickAdded) ) {

				if(unicolorArea) {
					colorParm = Math.abs(GameEngine.smRand.nextInt())%NUM_OF_COLOR_SCHEMES;
				}

				// Each area's tiles start right after the previous areas' tiles; numOfAdders stays
				// 0 until the border loop.
				occupyArea(pointField, i, numOfAreas, a_offset+totNumOfTiles+numOfAdders, minBudget, maxBudget, a_difficulty, a_bonusBrick);
				if(numOfTilesInArea > 0) {
					totNumOfTiles += numOfTilesInArea;
					budget -= numOfDifficultyPointsInArea;
					adders += width*height-numOfOccupiedPositionsInArea; // remaining occupying positions in area
				}
			}
			else {
				adders += width*height; // occupying positions in area
			}

			// Once widthSnake reaches 0, difficultyPerPoint keeps its last value.
			widthSnake -= width*height;
			if(widthSnake > 0) {
				difficultyPerPoint = budget/widthSnake;
			}
		}
		
		
		// add borders last to the map
		int counter = MODEL_BLOCK_OFFSET;
		// Appends each block of smCurrModel as an unbreakable tile (type 2, COLOR_OF_UNBREAKABLE)
		// after the area tiles; occupyArea never copies type 2 tiles, so these are the only
		// unbreakable tiles written.
		while(counter < MODEL_SIZEOF_BLOCK_DATA*smCurrModel[MODEL_LENGTH_OFFSET]+MODEL_BLOCK_OFFSET) {
			GameEngine.smTileVector[numOfAdders+totNumOfTiles+a_offset] = GameEngine.encodeTileSimplexStatus(
				smCurrModel[counter+MODEL_SIZE_OFFSET],
				2,
				COLOR_OF_UNBREAKABLE,
				0,
				0,
				0,
				smCurrModel[counter+MODEL_XPOS_OFFSET],
				smCurrModel[counter+MODEL_YPOS_OFFSET]
				);
			counter += MODEL_SIZEOF_BLOCK_DATA;
			numOfAdders++;
		}

		// The layer records all tiles written, the area tiles alone, the generation rectangle (x
		// 0, the row offset, full width, 8 rows), the field number, and the budget actually spent,
		// a_difficulty - budget, floored at 0.
		setLayerData(a_index, a_offset, numOfAdders+totNumOfTiles, totNumOfTiles, 0, GENERATION_AREA_OFFSET_Y, GENERATION_AREA_WIDTH, 8, difficultyEfficence, Math.max(0, a_difficulty-budget));
		
		// Returns how many smTileVector slots were used from a_offset.
		return numOfAdders+totNumOfTiles;
	}

	/// <summary>
	/// Fills the eight metadata slots of layer a_index. Slot 3 uses the same packing as areaItem,
	/// and slot 4 is the layer's vertical pixel offset, which calculateViewAngle adds to every
	/// ray's y coordinates.
	/// </summary>
	private static void setLayerData(int a_index, int a_offset, int a_totNumOfTiles, int a_numOfTiles, int a_offsetX, int a_offsetY, int a_width, int a_height, int a_model, int a_difficulty) {

		//layer metadata
		//[0] id (fixed to 0)
		//[1] size
		//[2] numOfTiles
		//[3] areaX,areaY,areaWidth,areaHeight
		//[4] height (fixed to index * (PLAYFIELD_OVERLAPPING_HEIGHT-PLAYFIELD_HEIGHT) * BLOCK_HEIGHT)
		//[5] model index
		//[6] difficulty
		//[7] tileVector offset		
		GameEngine.smLayersMetadata[a_index][0] = 0;
		GameEngine.smLayersMetadata[a_index][1] = a_totNumOfTiles;
		GameEngine.smLayersMetadata[a_index][2] = a_numOfTiles;
		GameEngine.smLayersMetadata[a_index][3] = ((a_offsetX & 0xff) << 24) | ((a_offsetY & 0xff) << AREA_POSY_BIT) | ((a_width & 0xff) << AREA_WIDTH_BIT) | (a_height & 0xff);
		GameEngine.smLayersMetadata[a_index][4] = a_index*(GameEngine.PLAYFIELD_OVERLAPPING_HEIGHT-GameEngine.PLAYFIELD_H)*GameEngine.PHYSICS_BLOCK_HEIGHT;
		GameEngine.smLayersMetadata[a_index][5] = a_model;
		GameEngine.smLayersMetadata[a_index][6] = a_difficulty;
		GameEngine.smLayersMetadata[a_index][7] = a_offset;
	}

	/// <summary>
	/// Recursively cuts a rectangle into up to four quadrants and writes each leaf to smAreas
	/// starting at a_index, returning the next free index. A leaf must start left of a_clipX and is
	/// cut back to it, and zero-sized pieces are dropped. Splits fall on even offsets, so starting
	/// from 10x8 every leaf has an even position and size.
	/// </summary>
	private static int doAreaDivision(int a_index, int a_x, int a_y, int a_width, int a_height, int a_clipX) {
		
		if(a_width <= AREA_WIDTH_MIN || a_height <= AREA_HEIGHT_MIN) {

			if(a_x < a_clipX && a_width > 0 && a_height > 0) {
				smAreas[a_index++] = areaItem(a_x, a_y, Math.min(a_width, a_clipX-a_x), a_height);
			}
			
		}
		else if(a_width > AREA_WIDTH_MAX
			|| a_height > AREA_HEIGHT_MAX
			|| Math.abs(GameEngine.smRand.nextInt()%100) <= PROBABILITY_OF_AREA_DIVISION) {

			// Both sides exceed 2 here, so the halves are at least 1. splitX and splitY are even
			// and range from 0 to size - 2. A 0 split leaves quadrants 0 and 2, or 0 and 1, empty;
			// 0 on both axes hands the whole rectangle to quadrant 3, which is divided again with
			// fresh random numbers.
			int splitX = 2*(Math.abs(GameEngine.smRand.nextInt())%(a_width/2));
			int splitY = 2*(Math.abs(GameEngine.smRand.nextInt())%(a_height/2));

			// Quadrant order is 0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right; each
			// recursive call continues from the index the previous one returned.
			for(int i = 0; i < 4; i++) {
			
				int tmpIndex = a_index;
				int tmpX = a_x+((i==1||i==3)?splitX:0);
				int tmpY = a_y+((i==2||i==3)?splitY:0);
				int tmpWidth = (i==0||i==2)?splitX:a_width-splitX;
				int tmpHeight = (i==0||i==1)?splitY:a_height-splitY;
				a_index = doAreaDivision(tmpIndex, tmpX, tmpY, tmpWidth, tmpHeight, a_clipX);
			}
		}
		else if(a_x < a_clipX) {
			
			//the abs width must be checked
			//if extends to hidden parts of the playfield
			
			smAreas[a_index++] = areaItem(a_x, a_y, Math.min(a_width, a_clipX-a_x), a_height);
		}

		return a_index;
	}
	
	/// <summary>
	/// Shuffles the first a_numOfAreas packed areas in place: step i swaps slot i with a random
	/// slot among the first areas slots, where areas starts at the count and shrinks by one each
	/// step.
	/// </summary>
	private static void doAreaPermutation(int a_numOfAreas) {

		int from = 0, tmp = 0;

		for(int i = 0, areas = a_numOfAreas; i < a_numOfAreas; i++) {
			from = Math.abs(GameEngine.smRand.nextInt())%areas;

			tmp = smAreas[i];
			smAreas[i] = smAreas[from];
			smAreas[from] = tmp;

			areas--;
		}
	}

	/// <summary>
	/// Fills area a_index into smTempArray, either from a template whose cost falls within
	/// [a_minBudget, a_maxBudget] or cell by cell up to a random target, and then merges
	/// neighbouring bricks into wider ones. Finally it writes each tile that is not unbreakable to
	/// smTileVector from a_offset, once as it is and once mirrored across GENERATION_AREA_WIDTH,
	/// possibly turning one into the key or bonus brick. Its counts and spent budget are left in
	/// numOfTilesInArea and numOfDifficultyPointsInArea.
	/// </summary>
	private static void occupyArea(int[][] a_pointField, int a_index, int a_numOfAreas, int a_offset, int a_minBudget, int a_maxBudget, int a_totBudget, bool a_bonusBrick) {
	
		int xAreaPos = getAreaXPos(smAreas[a_index]);
		int yAreaPos = getAreaYPos(smAreas[a_index]);
		int width = getAreaWidth(smAreas[a_index]);
		int height = getAreaHeight(smAreas[a_index]);
		
		// Target cost drawn from [a_minBudget, a_maxBudget); the range is at least 1 wide, so the
		// modulo never divides by zero.
		int minValue = a_minBudget+Math.abs(GameEngine.smRand.nextInt())%(a_maxBudget-a_minBudget);
		
		int numOfAdders = 0, comparator = 0, windowBudget = 0, precision = 0;

		// The counters are reset before the early returns, so an area that is too small or worth 0
		// in total reports no tiles.
		numOfTilesInArea = 0;
		numOfOccupiedPositionsInArea = 0;
		numOfDifficultyPointsInArea = 0;

		int i, j; 
		// Clears all 64 cells, because later passes treat any nonzero entry as occupied, and a
		// larger earlier area would otherwise leave tiles behind.
		for(i = 0; i < smTempArray.Length; i++) {
			smTempArray[i] = 0;
		}

		if(width < AREA_WIDTH_MIN || height < AREA_HEIGHT_MIN) {
			return;
		}

		for(i = 0; i < height; i++) {
			for(j = 0; j < width; j++) {
				windowBudget += a_pointField[i+yAreaPos][j+xAreaPos];
			}
		}
		// An area whose cells sum to 0 gets no tiles, which also keeps the divisions by
		// windowBudget below nonzero.
		if(windowBudget == 0) {
			return;
		}
		
		// The number of times the target exceeds half the area's total value picks a ratio row,
		// capped at row 7. E.g. minValue 6000 over windowBudget 6000 gives row 2 (50, 100), and
		// special2BranchRatio 100, so every eligible cell gets a brick.
		int specialSolIndex = Math.min(2*minValue/windowBudget, 7);
		int unbreakableRatio = smSpecialSolutionsForDiophantineEquation[2*specialSolIndex];
		int twoBranchRatio = smSpecialSolutionsForDiophantineEquation[2*specialSolIndex+1];
		int special2BranchRatio = Math.min(100*minValue/windowBudget, 100);
				
		bool polishArea = true;
		int templateBudget = 0;

		int[] templates = null;
		
		// Only these seven area shapes have templates; any other shape is always built cell by
		// cell.
		if(width == 2 && height == 4) {
			templates = smTemplates2x4;
		}
		else if(width == 4 && height == 2) {
			templates = smTemplates4x2;
		}
		else if(width == 4 && height == 4) {
			templates = smTemplates4x4;
		}
		else if(width == 4 && height == 6) {
			templates = smTemplates4x6;
		}
		else if(width == 6 && height == 2) {
			templates = smTemplates6x2;
		}
		else if(width == 6 && height == 6) {
			templates = smTemplates6x6;
		}
		else if(width == 4 && height == 8) {
			templates = smTemplates4x8;
		}

		// Templates are skipped entirely in expert games.
		if(ElneNia.sm_difficulty != ElneNia.GAME_DIFFICULTY_EXPERT &&
			Math.abs(GameEngine.smRand.nextInt())%100 <= PROBABILITY_OF_USING_TEMPLATES &&
			templates != null) {
			
			int templateIndex = -1;
			int blockIndex = 1;

			// Starts the ring walk at a random template; the loop below then visits each template
			// at most once from there, taking the first one the setting allows whose cost through
			// getPoints falls within the budget window.
			for(int n = Math.abs(GameEngine.smRand.nextInt())%templates[NUM_OF_TEMPLATES_OFFSET]; n > 0; n--) {
				blockIndex = templates[blockIndex+NEXT_TEMPLATE_OFFSET];
			}

			for(int n = 0; n < templates[NUM_OF_TEMPLATES_OFFSET]; n++) {
					
				if(ElneNia.sm_difficulty >= templates[blockIndex+MIN_DIFFICULTY_OFFSET]) {
					
					comparator = 0;
					for(i = 0; i < templates[blockIndex+NUM_OF_TILES_OFFSET]; i++) {

						int tileValue = templates[blockIndex+TILE_START_OFFSET+i];
			
						int size = GameEngine.getTileSimplexSize(tileValue);
						int type = GameEngine.getTileSimplexType(tileValue);
						int x = GameEngine.getTileSimplexXPos(tileValue);
						int y = GameEngine.getTileSimplexYPos(tileValue);

						comparator += getPoints(a_pointField, size, type, xAreaPos, yAreaPos, x, y);
					}

					if(comparator >= a_minBudget && comparator <= a_maxBudget) {
						templateBudget = comparator;
						templateIndex = blockIndex;
						break;
					}
					else {
						blockIndex = templates[blockIndex+NEXT_TEMPLATE_OFFSET];
					}
				}
				else {
					blockIndex = templates[blockIndex+NEXT_TEMPLATE_OFFSET];
				}
			}

			// A chosen template replaces the cell-by-cell pass; one color shift and one pattern
			// per channel are drawn for each template.
			if(templateIndex != -1) {

				Debugger.verbose(""+width+"x"+height+" filled with template "+templateIndex);

				polishArea = false;
				
				int colorPattern = Math.abs(GameEngine.smRand.nextInt())%3;
				smColorPatternR = Math.abs(GameEngine.smRand.nextInt())%3;
				smColorPatternG = Math.abs(GameEngine.smRand.nextInt())%3;
				smColorPatternB = Math.abs(GameEngine.smRand.nextInt())%3;
				
				for(i = 0; i < templates[templateIndex]; i++) {
				
					int tileValue = templates[templateIndex+TILE_START_OFFSET+i];
					
					int size = GameEngine.getTileSimplexSize(tileValue);
					int x = GameEngine.getTileSimplexXPos(tileValue);
					int y = GameEngine.getTileSimplexYPos(tileValue);
					// Template tile positions are relative to the area, so they are rebased onto
					// the area and the row offset, while smTempArray keeps the relative cell
					// index.
					tileValue = GameEngine.setTileSimplexXPos(tileValue, xAreaPos+x);
					tileValue = GameEngine.setTileSimplexYPos(tileValue, GENERATION_AREA_OFFSET_Y+yAreaPos+y);
					// Counts 2x2 tiles; the key and bonus placement below only forces a 2x2 slot
					// of its own when the area has none.
					if(size == 3) numOfAdders++;
					
					int color = GameEngine.getTileSimplexColor(tileValue);
					if(unicolor || unicolorArea) {
						color = colorParm;
					}
					else {
						// Only template colors 0-2 are remapped; special colors such as the
						// blocker colors pass through unchanged.
						switch(color) {
							case COLOR_R:
								color = getColorR(colorPattern);
								break;
							case COLOR_G:
								color = getColorG(colorPattern);
								break;
							case COLOR_B:
								color = getColorB(colorPattern);
								break;
						}
					}
					tileValue = GameEngine.setTileSimplexColor(tileValue, color);

					smTempArray[width*y+x] = tileValue;
				}
			}
		}

		// Cell-by-cell pass: a cell worth 0 gets an unbreakable tile, and any other cell may get a
		// single brick while the running cost is below minValue and the brick keeps it below
		// a_maxBudget.
		if(polishArea) {

			for(i = 0; i < height; i++) {
				for(j = 0; j < width; j++) {
		
					int mapValue = a_pointField[yAreaPos+i][xAreaPos+j];
						
					if(mapValue == 0) {//=>[if the value referes to a border]
						smTempArray[width*i+j] = GameEngine.encodeTileSimplexStatus(
							1,
							2,
							COLOR_OF_UNBREAKABLE,
							0, 0, 0,
							xAreaPos+j,
							GENERATION_AREA_OFFSET_Y+yAreaPos+i
							);
					}
					else if(templateBudget < minValue && templateBudget+mapValue < a_maxBudget && Math.abs(GameEngine.smRand.nextInt())%100 <= special2BranchRatio) {

						// kindValue, checked against the two ratios, picks type 3, 4 or 5 with
						// cost multiple 1, 2 or 4 of the cell value; easy always takes type 3 and
						// medium never goes beyond type 4.
						int kindValue = Math.abs(GameEngine.smRand.nextInt())%100;

						int type = 0;
						int kind = 0;
						int color = 0;
						if(kindValue <= unbreakableRatio || ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_EASY) {
							type = 3;
							color = unicolor || unicolorArea ? colorParm : Math.abs(GameEngine.smRand.nextInt())%NUM_OF_COLOR_SCHEMES;
							kind = 1;
						}
						else if(kindValue <= twoBranchRatio || ElneNia.sm_difficulty == ElneNia.GAME_DIFFICULTY_MEDIUM) {
							type = 4;
							color = COLOR_OF_BLOCKER_2;
							kind = 2;
						}
						else {
							type = 5;
							color = COLOR_OF_BLOCKER_4;
							kind = 4;
						}

						smTempArray[width*i+j] = GameEngine.encodeTileSimplexStatus(
							1,
							type,
							color,
							0, 0, 0,
							xAreaPos+j,
							GENERATION_AREA_OFFSET_Y+yAreaPos+i
							);
							
						templateBudget += kind*mapValue;
					}
				}
			}
	
	
	
			//fill the tiles at random with special tiles

			int xCompare = -50*(a_totBudget-smMinPoints)/(smMaxPoints-smMinPoints)+MAX_NUM_OF_BLOCKS_ON_PLAYFIELD;
			// The merge thresholds fall as a_totBudget rises from smMinPoints to smMaxPoints:
			// xCompare from 50 to 0 and yCompare from 50 to 25. Halfway, xCompare = -25 + 50 = 25
			// and yCompare = -12 + 50 = 38, since integer division truncates -12.5.
			int yCompare = -50*(a_totBudget-smMinPoints)/(2*(smMaxPoints-smMinPoints))+MAX_NUM_OF_BLOCKS_ON_PLAYFIELD;
			
			// Walks the area in 2x2 windows, which needs the even area sizes; smTempBlocks gets
			// the window's top pair in slots 0-1 and its bottom pair in slots 2-3.
			for(i = 0, j = 1; i < height; i += 2, j += 2) {
				for(int k = 0; k < width; k += 2) {

					smTempBlocks[0] = smTempArray[width*i+k];
					smTempBlocks[1] = smTempArray[width*i+k+1];
					smTempBlocks[2] = smTempArray[width*j+k];
					smTempBlocks[3] = smTempArray[width*j+k+1];

					if(smTempBlocks[0]+smTempBlocks[1]+smTempBlocks[2]+smTempBlocks[3] != 0) {
						
						// blockStatus1 and blockStatus2 flag an unbreakable tile in the top or
						// bottom row. A window with both is left alone, and a window with one is
						// only merged when the other row holds something.
						bool blockStatus1 = GameEngine.getTileSimplexType(smTempBlocks[0]) == 2 ||  GameEngine.getTileSimplexType(smTempBlocks[1]) == 2;
						bool blockStatus2 = GameEngine.getTileSimplexType(smTempBlocks[2]) == 2 ||  GameEngine.getTileSimplexType(smTempBlocks[3]) == 2;
						bool blockStatus = blockStatus1 || blockStatus2;

						if(blockStatus1 && blockStatus2) {
							continue;
						}

						if((!blockStatus1 || smTempBlocks[2]+smTempBlocks[3] != 0) && (!blockStatus2 || smTempBlocks[0]+smTempBlocks[1] != 0)) {
									
							int pointSum = 0;

							comparator = Math.abs(GameEngine.smRand.nextInt()) %100;
							// First roll: at most xCompare, or at most xCompare + yCompare when an
							// unbreakable tile is present, merges pairs within a row. Without
							// unbreakables, a roll above xCompare but at most xCompare + yCompare
							// instead merges the whole window into one 2x2 brick.
							if(comparator <= xCompare || (blockStatus && comparator <= xCompare+yCompare)) {
								int numOfBlockings = 1;
								// offset selects the row, using the bottom one when the top holds
								// an unbreakable tile. Without unbreakables, a second roll at most
								// xCompare merges both rows; otherwise an odd roll moves to the
								// row free of unbreakables, which is the bottom one when neither
								// row has any.
								int offset = (blockStatus1) ? 1 : 0;
								comparator = Math.abs(GameEngine.smRand.nextInt()) %100;
								if(comparator <= xCompare && !blockStatus) {
									numOfBlockings = 2;
								}
								else if((comparator&1) == 1) {//PSEUDO RANDOM
									offset = blockStatus2?0:1;
								}

								for(int l = 0; l < numOfBlockings; l++) {
									bool vert = Math.abs(GameEngine.smRand.nextInt()) %2 == 1;

									comparator = Math.abs(GameEngine.smRand.nextInt()) %3;
									// precision is how many times the merged cells' summed value
									// covers the window's smallest positive value, capped by
									// setting (easy 1, medium 2, hard and expert 4), and it picks
									// the merged brick's type. E.g. cells worth 1800 and 1900 give
									// 3700 / 1800 = 2, a type 4 brick. A precision of 0 matches no
									// case and leaves the cells as they are.
									pointSum = sumOfDifficultyPointsOfBlocks(a_pointField, xAreaPos, yAreaPos, k, i+l+offset, 2, 1, smTempBlocks, 2*l);
									windowBudget = minOfDifficultyPoints(a_pointField, xAreaPos, yAreaPos, k, i+l+offset, 2, 1);
									precision = pointSum/windowBudget;
									switch(ElneNia.sm_difficulty) {
										case ElneNia.GAME_DIFFICULTY_EASY:
											precision = Math.min(precision, 1);
											break;
										case ElneNia.GAME_DIFFICULTY_MEDIUM:
											precision = Math.min(precision, 2);
											break;
										case ElneNia.GAME_DIFFICULTY_HARD:
										case ElneNia.GAME_DIFFICULTY_EXPERT:
											precision = Math.min(precision, 4);
											break;
									}
									switch(precision) {
										case 1:
											doTileTransform(xAreaPos, yAreaPos, width, k, i+l+offset, 2, 1, 2, 3, unicolor || unicolorArea ? colorParm : comparator);
											break;
										case 2:
											doTileTransform(xAreaPos, yAreaPos, width, k, i+l+offset, 2, 1, 2, 4, COLOR_OF_BLOCKER_2);
											break;
										case 3:
											doTileTransform(xAreaPos, yAreaPos, width, k, i+l+offset, 2, 1, 2, vert?4:5, vert?COLOR_OF_BLOCKER_2:COLOR_OF_BLOCKER_4);
											break;
										case 4:
											doTileTransform(xAreaPos, yAreaPos, width, k, i+l+offset, 2, 1, 2, 5, COLOR_OF_BLOCKER_4);
											break;
									}
									// Adds the merged brick's cost, precision times the window
									// minimum, less the summed cell values; with the numbers above
									// that is 2 * 1800 - 3700 = -100.
									templateBudget += precision*windowBudget-pointSum;
								}
							}
							else if(!blockStatus && comparator <= xCompare+yCompare) {
								bool vert = Math.abs(GameEngine.smRand.nextInt()) %2 == 1;

								comparator = Math.abs(GameEngine.smRand.nextInt()) %3;
								// The same scheme applies to the whole window as one size-3 brick;
								// each such brick counts in numOfAdders, which decides whether the
								// key or bonus needs a slot of its own.
								pointSum = sumOfDifficultyPointsOfBlocks(a_pointField, xAreaPos, yAreaPos, k, i, 2, 2, smTempBlocks, 0);
								windowBudget = minOfDifficultyPoints(a_pointField, xAreaPos, yAreaPos, k, i, 2, 2);
								precision = pointSum/windowBudget;
								switch(ElneNia.sm_difficulty) {
									case ElneNia.GAME_DIFFICULTY_EASY:
										precision = Math.min(precision, 1);
										break;
									case ElneNia.GAME_DIFFICULTY_MEDIUM:
										precision = Math.min(precision, 2);
										break;
									case ElneNia.GAME_DIFFICULTY_HARD:
									case ElneNia.GAME_DIFFICULTY_EXPERT:
										precision = Math.min(precision, 4);
										break;
								}
								switch(precision) {
									case 1:
										doTileTransform(xAreaPos, yAreaPos, width, k, i, 2, 2, 3, 3, unicolor || unicolorArea ? colorParm : comparator);
										break;
									case 2:
										doTileTransform(xAreaPos, yAreaPos, width, k, i, 2, 2, 3, 4, COLOR_OF_BLOCKER_2);
										break;
									case 3:
										doTileTransform(xAreaPos, yAreaPos, width, k, i, 2, 2, 3, vert?4:5, vert?COLOR_OF_BLOCKER_2:COLOR_OF_BLOCKER_4);
										break;
									case 4:
										doTileTransform(xAreaPos, yAreaPos, width, k, i, 2, 2, 3, 5, COLOR_OF_BLOCKER_4);
										break;
								}
								templateBudget += precision*windowBudget-pointSum;
								numOfAdders++;
							}
						}
					}
				}
			}
		}
		
		
		// check means a bonus is wanted and is still missing after the key. check2 forces the key
		// into the second-to-last area and check3 the bonus into the last one, but only when the
		// area has no 2x2 tile that could become one. check is fixed here, so one area never
		// places both the key and the bonus.
		bool check = a_bonusBrick && keyBrickAdded && !bonusBrickAdded;
		bool check2 = numOfAdders == 0 && !keyBrickAdded && a_index == a_numOfAreas-2;
		bool check3 = numOfAdders == 0 && check && a_index == a_numOfAreas-1;
		
		for(int k = 0; k < height; k++) {
			
			for(j = 0; j < width; j++) {

				// A forced placement takes the first cell iteration. The tiles in the area's
				// top-left 2x2 cells are written once, without mirrored copies, and cleared. The
				// key (type 1) or bonus (type 6) 2x2 brick then goes to the mirrored position of
				// that corner, and later iterations take the normal path.
				if(check2 || check3) {
					
					for(int l = 0; l < 2; l++) {
						
						for(int m = 0; m < 2; m++) {

							int val = smTempArray[width*l+m];
							
							if(val != 0 && GameEngine.getTileSimplexType(val) != 2) {
								GameEngine.smTileVector[a_offset+numOfTilesInArea++] = val;
							}
							smTempArray[width*l+m] = 0;
						}
					}

					int type = check2 ? 1 : 6;
					int color = check2 ? COLOR_OF_KEY : COLOR_OF_BONUS;
					int xPos = GENERATION_AREA_WIDTH-xAreaPos-2;

					GameEngine.smTileVector[a_offset+numOfTilesInArea++] = GameEngine.encodeTileSimplexStatus(
							3,
							type,
							color,
							0, 0, 0,
							xPos,
							GENERATION_AREA_OFFSET_Y+yAreaPos);
					
					keyBrickAdded = check2 || keyBrickAdded;
					bonusBrickAdded = check3 || bonusBrickAdded;

					check2 = false;
					check3 = false;
				}	
				else {
					
					int val = smTempArray[width*k+j];
					int type = GameEngine.getTileSimplexType(val);
					
					if(val != 0 && type != 2) {
						
						int curSize = GameEngine.getTileSimplexSize(val);
						// Mirrored x for a tile 1 or 2 cells wide: with a width of 20, a 2-wide
						// tile at column 3 goes to 20 - 3 - 2 = 15. Only type 3 bricks get the
						// colorFlip shift: color 2 with colorParm 1 becomes (2 + 1) % 3 = 0.
						int xPos = GENERATION_AREA_WIDTH-GameEngine.getTileSimplexXPos(val)-(curSize==1?1:2);
						int color = (type!=3)?GameEngine.getTileSimplexColor(val):(GameEngine.getTileSimplexColor(val)+(colorFlip?colorParm:0))%NUM_OF_COLOR_SCHEMES;
					
						int mirroredVal = val;
						mirroredVal = GameEngine.setTileSimplexXPos(mirroredVal, xPos);
						mirroredVal = GameEngine.setTileSimplexColor(mirroredVal, color);
						
						// The first 2x2 tile met while the key, or a wanted bonus, is missing
						// turns one copy of its pair into that brick with counter 0; a coin flip
						// decides whether the special copy is the original or the mirrored one.
						if(!keyBrickAdded || (check && !bonusBrickAdded)) {
							if(curSize == 3) {
								int prevVal = val;
								int specialType = !keyBrickAdded?1:6;
								int specialColor = !keyBrickAdded?COLOR_OF_KEY:COLOR_OF_BONUS;

								prevVal = GameEngine.setTileSimplexType(prevVal, specialType);
								prevVal = GameEngine.setTileSimplexCounter(prevVal, 0);
								prevVal = GameEngine.setTileSimplexColor(prevVal, specialColor);
								
								if(Math.abs(GameEngine.smRand.nextInt())%2 == 0) {
									GameEngine.smTileVector[a_offset+numOfTilesInArea++] = mirroredVal;
									GameEngine.smTileVector[a_offset+numOfTilesInArea++] = prevVal;
								}
								else {
									GameEngine.smTileVector[a_offset+numOfTilesInArea++] = GameEngine.setTileSimplexXPos(prevVal, xPos);
									GameEngine.smTileVector[a_offset+numOfTilesInArea++] = val;
								}
								
								if(!keyBrickAdded) {
									keyBrickAdded = true;
								}
								else {
									bonusBrickAdded = true;
								}
							}
							else {
								GameEngine.smTileVector[a_offset+numOfTilesInArea++] = mirroredVal;
								GameEngine.smTileVector[a_offset+numOfTilesInArea++] = val;
							}
						}
						else {
							GameEngine.smTileVector[a_offset+numOfTilesInArea++] = mirroredVal;
							GameEngine.smTileVector[a_offset+numOfTilesInArea++] = val;
						}
					}					
				}
			}
		}
		
		// Reports the running cost, which includes template, single-brick and merge adjustments.
		numOfDifficultyPointsInArea = templateBudget;
	}
	
	/// <summary>
	/// Clears an a_width by a_height window of smTempArray at (a_x, a_y) and writes one tile of the
	/// given size, type and color to its top-left cell, positioned in playfield coordinates.
	/// </summary>
	private static void doTileTransform(int a_areaX, int a_areaY, int a_areaWidth, int a_x, int a_y, int a_width, int a_height, int a_size, int a_type, int a_color) {
		
		for(int i = a_y; i < a_y+a_height; i++) {
			for(int j = a_x; j < a_x+a_width; j++) {
				smTempArray[a_areaWidth*i+j] = 0;
			}
		}

		smTempArray[a_areaWidth*a_y+a_x] = GameEngine.encodeTileSimplexStatus(
			a_size,
			a_type,
			a_color,
			0,
			0, 0,
			a_areaX+a_x,
			a_areaY+a_y+GENERATION_AREA_OFFSET_Y);
	}
	
	/// <summary>
	/// Total of a point field over the whole generation area; generateLevel doubles it for
	/// smMaxPoints.
	/// </summary>
	private static int sumOfPoints(int[][] a_field) {
		int sum = 0;

		for(int i = 0; i < GENERATION_AREA_HEIGHT; i++) {
			for(int j = 0; j < GENERATION_AREA_WIDTH; j++) {
				sum += a_field[i][j];
			}
		}

		return sum;
	}
	
	/// <summary>
	/// Cost of a tile: the smallest positive cell value under its footprint (size 1 is 1x1, 2 is
	/// 2x1, 3 is 2x2), times 1, 2 or 4 for types 3, 4 and 5; any other type counts once. E.g. size
	/// 3, type 4 over cells worth 1800, 1900, 1850 and 2000 costs 2 * 1800 = 3600.
	/// </summary>
	private static int getPoints(int[][] a_field, int a_size, int a_type, int a_xOffset, int a_yOffset, int a_xPos, int a_yPos) {

		int width = 1, height = 1, dividend = 1;
		
		switch(a_size) {
			case 1:
				width = 1;
				height = 1;
				break;
			case 2:
				width = 2;
				height = 1;
				break;
			case 3:
				width = 2;
				height = 2;
				break;
		}
		switch(a_type) {
			case 3:
				dividend = 1;
				break;
			case 4:
				dividend = 2;
				break;
			case 5:
				dividend = 4;
				break;
		}

		return dividend*minOfDifficultyPoints(a_field, a_xOffset, a_yOffset, a_xPos, a_yPos, width, height);
	}
	
	/// <summary>
	/// Sums the point values of the window cells whose entry in a_blocks, read row by row from
	/// a_blockOffset, is nonzero.
	/// </summary>
	private static int sumOfDifficultyPointsOfBlocks(int[][] a_pointField, int a_areaX, int a_areaY, int a_x, int a_y, int a_width, int a_height, int[] a_blocks, int a_blockOffset) {
		
		int sum = 0, index = 0;
		for(int i = a_y; i < a_y+a_height; i++) {
			for(int j = a_x; j < a_x+a_width; j++) {
				if(a_blocks[index+a_blockOffset] != 0) {
					sum += a_pointField[i+a_areaY][j+a_areaX];
				}
				index++;
			}
		}
		
		return sum;
	}
	
	/// <summary>
	/// Smallest positive value in the window, offset by the area origin. 1 serves both as the start
	/// value and as the result when no value is positive, which keeps callers' divisions by it
	/// nonzero.
	/// </summary>
	private static int minOfDifficultyPoints(int[][] a_pointField, int a_offsetX, int a_offsetY, int a_x, int a_y, int a_width, int a_height) {

		int min = 1;

		for(int i = a_y; i < a_y+a_height; i++) {
			for(int j = a_x; j < a_x+a_width; j++) {
				int value = a_pointField[i+a_offsetY][j+a_offsetX];
				if(value > 0) {
					if(min == 1 || value < min) {
						min = value;
					}
				}
			}
		}

		return min;
	}

	/// <summary>
	/// Each call toggles the channel's flag first, so under the flip-flop pattern successive tiles
	/// of one channel alternate between shifted and unshifted.
	/// </summary>
	private static int getColorR(int a_param) {
		return getColor(smColorPatternR, COLOR_R, smColorFlipflopR = !smColorFlipflopR, a_param);
	}
	
	private static int getColorG(int a_param) {
		return getColor(smColorPatternG, COLOR_G, smColorFlipflopG = !smColorFlipflopG, a_param);
	}
	
	private static int getColorB(int a_param) {
		return getColor(smColorPatternB, COLOR_B, smColorFlipflopB = !smColorFlipflopB, a_param);
	}
	
	/// <summary>
	/// The normal pattern adds a_param to the channel, flip-flop adds it on alternate calls, and
	/// random ignores both; the result is reduced to 0-2. E.g. normal, channel 1 and a_param 2 give
	/// 3 % 3 = 0.
	/// </summary>
	private static int getColor(int a_pattern, int a_color, bool a_flipflop, int a_param) {
		
		int tmp = a_color;
		
		switch(a_pattern) {
			case COLOR_PATTERN_NORMAL:
				tmp += a_param;
				break;
			case COLOR_PATTERN_FLIPFLOP:
				tmp += a_flipflop ? a_param : 0;
				break;
			case COLOR_PATTERN_RANDOM:
				tmp = Math.abs(GameEngine.smRand.nextInt());
				break;
		}

		return tmp%NUM_OF_COLOR_SCHEMES;
	}

	/// <summary>
	/// These getters unpack the fields written by areaItem; each field is eight bits, so values
	/// from 0 to 255 survive the round trip.
	/// </summary>
	public static int getAreaXPos(int a_value) {
		return (a_value >> AREA_POSX_BIT)&AREA_POSX_MASK;
	}

	public static int getAreaYPos(int a_value) {
		return (a_value >> AREA_POSY_BIT)&AREA_POSY_MASK;
	}

	public static int getAreaWidth(int a_value) {
		return (a_value >> AREA_WIDTH_BIT)&AREA_WIDTH_MASK;
	}

	public static int getAreaHeight(int a_value) {
		return a_value&AREA_HEIGHT_MASK;
	}

	/// <summary>
	/// Each value is masked to eight bits before packing, so anything outside 0-255 is truncated.
	/// </summary>
	public static int areaItem(int a_xPos, int a_yPos, int a_width, int a_height) {
		return ((a_xPos & AREA_POSX_MASK) << AREA_POSX_BIT) | ((a_yPos & AREA_POSY_MASK) << AREA_POSY_BIT) | ((a_width & AREA_WIDTH_MASK) << AREA_WIDTH_BIT) | (a_height & AREA_HEIGHT_MASK);
	}

	/// <summary>
	/// Advances the background generator by one step, then makes a_poi current again and rebuilds
	/// its collision maps. While a model is being rated, its blocks are first written into the last
	/// playfield layer and that layer is made current, because calculateViewAngle casts its rays
	/// against the current layer. Any exception drops the machine to idle and marks the field being
	/// computed as unavailable.
	/// </summary>
	public static void update(int a_poi) {
			
		if(smModelUnderCalculationRef != null && smGeneratorState != GENERATOR_IDLE && smGeneratorState != GENERATOR_END) {
			preprocess(smModelUnderCalculationRef, GameEngine.MAX_NUM_OF_PLAYFIELDS-1, GENERATOR_TILE_VECTOR_OFFSET);
		}
		
		try {
			
			switch(smGeneratorState) {
				
				case GENERATOR_IDLE:
					
					// Waits until generate has run init.
					if(!firstTime) {
						smGeneratorState = GENERATOR_START_COMPUTING;
					}
					
					break;

					//initialisation
				case GENERATOR_START_COMPUTING:

					// After sorting, queue positions 0 and 1 hold the two models nearest to
					// smPlayerPerformance.
					doModelSort();

					int indexOfB = modelIndex(smPointFieldIndexB);
					int indexOfC = modelIndex(smPointFieldIndexC);

					// If B and C already hold those two models, there is nothing to compute.
					if(indexOfB > -1 && indexOfB < 2 && indexOfC > -1 && indexOfC < 2) {
						smGeneratorState = GENERATOR_IDLE;
					}
					else {
						// The field at the later queue position, or the missing one (-1), is
						// replaced. It gets the nearest model unless the other field already holds
						// it, in which case it gets the second nearest. E.g. with C at 0 and B at
						// 3, first is 0 and second is 3, so model queue[1] is computed into B.
						int first = Math.min(indexOfB, indexOfC);
						int second = Math.max(indexOfB, indexOfC);

						if(first == -1) {
							first = second;
							second = -1;
						}

						if(first != 0) {
							smModelUnderCalculationIndex = smTempQueue[QUEUE_REF_OFFSET];
						}
						else {
							smModelUnderCalculationIndex = smTempQueue[QUEUE_ITEM_SIZEOF+QUEUE_REF_OFFSET];
						}

						smModelUnderCalculationRef = smModels[smModelUnderCalculationIndex];
						
						smComputingPointFieldB = second == indexOfB ? true : false;
						
						// The order matters: initIndexTable reads smModelUnderCalculationRef and
						// sets smNumOfIndexes, which initReflectionCoefficientTable loops over.
						initDifficultyPointTable();
						initIndexTable();
						initReflectionCoefficientTable();

						// The first frontier is the bottom border, [0, smIndexB), and rating
						// starts with the entry right after it.
						smFreeIndex = smIndexB;
						smBlockIndex = smFreeIndex;
						smDepthIndex = 0;

						smGeneratorState = GENERATOR_COMPUTING_REFLECTION_COEFFICIENTS;
					}
					break;
								
				//computation of reflection coefficient
				case GENERATOR_COMPUTING_REFLECTION_COEFFICIENTS:
															
					// Each call rates one face entry; when the search finishes, the cell cursor
					// restarts at the top-left cell.
					if(calculateReflectionCoefficient()) {
						smRowIndex = 0;
						smColumnIndex = 0;
						smGeneratorState = GENERATOR_COMPUTING_DIFFICULTY_FIELD;
					}
								
					break;

				//computation of difficulty field
				case GENERATOR_COMPUTING_DIFFICULTY_FIELD:
								
					// Rates one cell per call.
					if(measureDifficulty()) {
						smGeneratorState = GENERATOR_FINALIZE_COMPUTATION;
					} 
					break;
				
				// sorting of difficulty field, store to pointfield
				case GENERATOR_FINALIZE_COMPUTATION:

					// Converts the packed angles to point values, then stores them in the field
					// being replaced along with its model index.
					fii2Difficulty();
					printDifficultyMap(false, false);

					if(smComputingPointFieldB) {
						smPointFieldIndexB = smModelUnderCalculationIndex;
						copyDifficultyPointTable(smPointFieldB);
					}
					else
					{
						smPointFieldIndexC = smModelUnderCalculationIndex;
						copyDifficultyPointTable(smPointFieldC);
					}
					
					smGeneratorState = GENERATOR_END;
					
					break;

				case GENERATOR_END:
					break;
			}
		}
		catch(Exception e) {
			Debugger.verbose("GENERATOR ERROR: Exception "+e.toString()+" has been thrown");

			// On failure, the partly updated field is marked unavailable, so generateLevel will
			// not pick it.
			smGeneratorState = GENERATOR_IDLE;
			if(smComputingPointFieldB) {
				smPointFieldIndexB = -1;
			}
			else {
				smPointFieldIndexC = -1;
			}
		}

		// Makes the caller's layer current again and rebuilds its collision maps after any switch
		// made by preprocess.
		GameEngine.smSOI = a_poi; //set up the point of interest to preprocess accordingly
		GameEngine.initCollisionMaps(a_poi);
	}

	/// <summary>
	/// Position of a model reference in the sorted queue, or -1 when it is absent, as for a field
	/// whose index is -1.
	/// </summary>
	private static int modelIndex(int a_modelIndex) {
		int index = -1;
		for(int i = 0; i < smTempQueue.Length; i+=2) {
			if(a_modelIndex == smTempQueue[i+1]) {
				index = i/2;
			}
		}
		return index;
	}

	/// <summary>
	/// Builds one pair for each model row from 1 up, keyed by the distance between the model's
	/// performance-band midpoint and smPlayerPerformance; e.g. model 1 (30000, 80000) has midpoint
	/// 55000, so a performance of 30000 gives the key 25000.
	/// </summary>
	private static void doModelSort() {

		int i = 0, j = 1;

		while(i < smTempQueue.Length) {
			smTempQueue[i] = Math.abs( (smModels[j][2]+smModels[j][1])/2-smPlayerPerformance);
			smTempQueue[i+1] = j;
			i += 2;
			j++;
		}

		bubbleSort(smTempQueue);
	}

	/// <summary>
	/// Ascending bubble sort over (key, reference) pairs: it compares keys at even indexes and
	/// swaps both members of a pair together, and each pass shortens the unsorted range by one
	/// pair.
	/// </summary>
	private static void bubbleSort(int[] a_numbers) {
		
		int iteration, bound, tmpA, tmpB;
		iteration = a_numbers.Length-2;
		for(; iteration >= 0; iteration -= 2) {
			for(bound = 2; bound <= iteration; bound += 2) {
				if(a_numbers[bound-2] > a_numbers[bound]) {
					tmpA = a_numbers[bound-2];
					tmpB = a_numbers[bound-2+1];
					a_numbers[bound-2] = a_numbers[bound];
					a_numbers[bound-2+1] = a_numbers[bound+1];
					a_numbers[bound] = tmpA;
					a_numbers[bound+1] = tmpB;
				}
			}
		}
	}

	//preprocess a generated model (direct mapping into tilevector)
	private static void preprocess(int[] a_model, int a_poi, int a_offsetT) {

		// Writes the model's blocks as unbreakable tiles from a_offsetT, describes them as layer
		// a_poi covering the full playfield at height offset 0, and then makes that layer current
		// so that collision queries see the model.
		int counter = MODEL_BLOCK_OFFSET, tmp = 0;

		while(counter < MODEL_SIZEOF_BLOCK_DATA*a_model[MODEL_LENGTH_OFFSET]+MODEL_BLOCK_OFFSET) {

			GameEngine.smTileVector[tmp+a_offsetT] = GameEngine.encodeTileSimplexStatus(
				a_model[counter+MODEL_SIZE_OFFSET],
				2,
				COLOR_OF_UNBREAKABLE,
				0,
				0, 
				0,
				a_model[counter+MODEL_XPOS_OFFSET],
				a_model[counter+MODEL_YPOS_OFFSET]);
			counter += MODEL_SIZEOF_BLOCK_DATA;
			tmp++;			
		}

		setLayerData(a_poi, a_offsetT, a_model[MODEL_LENGTH_OFFSET], 0, 0, 0, GameEngine.PLAYFIELD_W, GameEngine.PLAYFIELD_H, 0, 0);

		GameEngine.smSOI = a_poi;//set up the point of interest to preprocess accordingly
		GameEngine.initCollisionMaps(a_poi);
	}

	/// <summary>
	/// One step of a layered visibility search. Each call rates the face entry at smBlockIndex
	/// against the faces of the current frontier [smIndexA, smIndexB). A face that sees at least
	/// one of them gets a weight and is swapped forward to smFreeIndex, so [smIndexB, smFreeIndex)
	/// becomes the next frontier. Reaching the end of the entries shifts the frontier and raises
	/// the depth, and the call made at DEPTH_OF_SEARCH returns true.
	/// </summary>
	private static bool calculateReflectionCoefficient() {

		bool done = false;
		int ic = smBlockIndex;

		if(smDepthIndex == DEPTH_OF_SEARCH) {
			done = true;
		}
		else if(ic == smNumOfIndexes) {
			smIndexA = smIndexB;
			smIndexB = smBlockIndex = smFreeIndex;
			smDepthIndex++;
		}
		else {

			int ca = 0, cb = 0;
			int viewAngleAccumulator = 0, counter = 0;
			
			int aMinX = getX(smIndexes[ic], true);
			int aMinY = getY(smIndexes[ic], true);
			int aMaxX = getX(smIndexes[ic], false);
			int aMaxY = getY(smIndexes[ic], false);
			int bMinX, bMinY, bMaxX, bMaxY;

			if(getStatus(smIndexes[ic]) == BLOCK_STATUS_VISIBLE) {

				int ia = smIndexA;

				for(; ia < smIndexB; ia++) {
					if(getStatus(smIndexes[ia]) == BLOCK_STATUS_VISIBLE
						&& isAboveHorizon(smIndexes[ic], smIndexes[ia])) {

						bMinX = getX(smIndexes[ia], true);
						bMinY = getY(smIndexes[ia], true);
						bMaxX = getX(smIndexes[ia], false);
						bMaxY = getY(smIndexes[ia], false);
						// The frontier face is the ray source; chooseViewPoint picks its min or
						// max end on each axis depending on where the rated face lies.
						ca = chooseViewPoint(bMinX, bMaxX, aMinX, aMaxX);
						cb = chooseViewPoint(bMinY, bMaxY, aMinY, aMaxY);

						// Weights are looked up by reference rather than by slot, because entries
						// move during the search.
						if(calculateViewAngle(smWeights[getReference(smIndexes[ia])], ca, cb, aMinX, aMinY, aMaxX, aMaxY)) {
							viewAngleAccumulator += smViewAngle;
							counter++;
						}
					}
				}

				if(viewAngleAccumulator > 0) {
					// Average view angle divided by 90: e.g. one frontier face of weight 1024
					// seeing 10 degrees (10240 units) gives smViewAngle 1024 * 10240 >> 10 =
					// 10240, so the weight is 10240 / 90 = 113.
					smWeights[getReference(smIndexes[ic])] = viewAngleAccumulator/(REFLECTION_NORM_ANGLE*counter);
					// The swap keeps weighted entries contiguous from smIndexB; the displaced
					// entry, already rated without result, lands at ic and is not rated again in
					// this pass.
					if(smFreeIndex != ic) {
						int tmp = smIndexes[smFreeIndex];
						smIndexes[smFreeIndex] = smIndexes[ic];
						smIndexes[ic] = tmp;

					}
					smFreeIndex++;
				}
			}

			smBlockIndex++;
		}

		if(DEBUG) {
			printReflectionCoefficientOfBlocks();
			printReflectionCoefficientOfBorders();
		}

		return done;
	}

	/// <summary>
	/// Rates one cell of the generation area per call, moving along columns, then rows. A free
	/// cell's outline is viewed from every visible face and border: the averaged weighted view
	/// angle goes into the low 16 bits of smDifficultyPoints and the averaged ray direction into
	/// the high 16 bits. Returns true once every row is done.
	/// </summary>
	private static bool measureDifficulty() {

		bool done = false;
		int ix = smRowIndex;
		int iy = smColumnIndex;

		if(ix == GENERATION_AREA_HEIGHT) {
			done = true;
		}
		else {
			if(iy == GENERATION_AREA_WIDTH) {
				smRowIndex++;
				smColumnIndex = 0;
			}
			else {
				int viewAngleAccumulator = 0, diffAngleAccumulator = 0, counter = 0;

				int x = iy;
				int y = ix+GENERATION_AREA_OFFSET_Y;

				// ignore positions that are occupied
				if(GameEngine.getTypeFromCollisionId(GameEngine.getTileFromCollisionMap(0, x, y)) != 0) {
					// Occupied cells get 0, and fii2Difficulty leaves zero cells as they are.
					smDifficultyPoints[ix][iy] = 0;
				}
				else {

					//potential block to do reflection for
					smBlockCornerPoints[0] = BLOCK_WIDTH*x;
					// Pixel corners of the cell: entries 0-1 top-left, 2-3 bottom-left, 4-5
					// bottom-right, 6-7 top-right.
					smBlockCornerPoints[1] = BLOCK_HEIGHT*y;
					smBlockCornerPoints[2] = BLOCK_WIDTH*x;
					smBlockCornerPoints[3] = BLOCK_HEIGHT*y+BLOCK_HEIGHT;
					smBlockCornerPoints[4] = BLOCK_WIDTH*x+BLOCK_WIDTH;
					smBlockCornerPoints[5] = BLOCK_HEIGHT*y+BLOCK_HEIGHT;
					smBlockCornerPoints[6] = BLOCK_WIDTH*x+BLOCK_WIDTH;
					smBlockCornerPoints[7] = BLOCK_HEIGHT*y;
						
					for(int ia = 0; ia < smNumOfIndexes; ia++) {
						if(getStatus(smIndexes[ia]) == BLOCK_STATUS_VISIBLE) {

							int bMinX = getXPos(smIndexes[ia]);
							int bMinY = getYPos(smIndexes[ia]);
							// Top border entries count x from 1 and right border entries count y
							// from 1 (see getX and getY), so they are shifted back by one before
							// being compared with the cell.
							int bOffsetX = getType(smIndexes[ia]) == TYPE_BORDER_UP ? -1 : 0;
							int bOffsetY = getType(smIndexes[ia]) == TYPE_BORDER_RIGHT ? -1 : 0;

							//at least one coordinate has to be different to x or y
							if(x != bMinX || y != bMinY) {

								// Each index is 2 when the cell lies before the face on that axis,
								// 1 when level with it and 0 after it; e.g. a cell straight above
								// a face gets [2][1], the corners 2 and 4 of its bottom edge.
								int xIndex = x < bMinX+bOffsetX ? 2 : x == bMinX+bOffsetX ? 1 : 0;
								int yIndex = y < bMinY+bOffsetY ? 2 : y == bMinY+bOffsetY ? 1 : 0;

								int cAMinXpointX = smBlockCornerPoints[smCornerPointIndexes[yIndex][xIndex][0]];
								int cAMinYpointY = smBlockCornerPoints[smCornerPointIndexes[yIndex][xIndex][0]+1];
								int cAMaxXpointX = smBlockCornerPoints[smCornerPointIndexes[yIndex][xIndex][1]];
								int cAMaxYpointY = smBlockCornerPoints[smCornerPointIndexes[yIndex][xIndex][1]+1];

								// getX and getY with true give the face's min end, and with false
								// its max end.
								int aMaxX = getX(smIndexes[ia], true);
								int aMaxY = getY(smIndexes[ia], true);
								int bMinX2 = getX(smIndexes[ia], false);
								int bMinY2 = getY(smIndexes[ia], false);

								int ca2 = chooseViewPoint(aMaxX, bMinX2, cAMinXpointX, cAMaxXpointX);
								int cb2 = chooseViewPoint(aMaxY, bMinY2, cAMinYpointY, cAMaxYpointY);

								if(calculateViewAngle(smWeights[getReference(smIndexes[ia])], ca2, cb2, cAMinXpointX, cAMinYpointY, cAMaxXpointX, cAMaxYpointY)) {
									viewAngleAccumulator += smViewAngle;
									diffAngleAccumulator += smAbsAngle;
									counter++;
								}
	
								if(DEBUG) {
									debugStoreViewAngle(smViewAngle, getReference(smIndexes[ia]), iy, ix);
								}
							}
						}
					}
				}

				if(counter != 0) {
					// Operator precedence makes these (sum / counter) & 0xFFFF and ((sum /
					// counter) << 16) & ~0xFFFF, packing two averages into one int; a view-angle
					// average above 65535 loses its high bits.
					smDifficultyPoints[ix][iy] = viewAngleAccumulator/counter & 0xFFFF;
					smDifficultyPoints[ix][iy] |= diffAngleAccumulator/counter << AREA_POSY_BIT & ~0xFFFF;
				}
				else {
					smDifficultyPoints[ix][iy] = 0;
				}

				smColumnIndex++;
			}
		}
		return done;
	}

	/// <summary>
	/// Casts rays from (x0, y0) to both ends of the segment (x1, y1)-(x2, y2) against the current
	/// layer, shifted down by the layer's metadata height. A blocked end moves a quarter of the way
	/// toward the other end and is tested again, and if a ray is still blocked on the second round
	/// the call returns false. Otherwise smViewAngle is the angle between the rays scaled by
	/// a_weight/1024, and smAbsAngle is their mean direction.
	/// </summary>
	private static bool calculateViewAngle(int a_weight, int x0, int y0, int x1, int y1, int x2, int y2) {
		debugCollides = false;

		bool result = false;
		int u = GENERATOR_UNIT/4;//intermediate differential sum
		int xm0 = x1;
		int ym0 = y1;
		int xm1 = x2;
		int ym1 = y2;

		smViewAngle = 0;

		while(u <= GENERATOR_UNIT/2) {

			int tmp = GameEngine.smLayersMetadata[GameEngine.smSOI][4];

			//first ray
			bool begin = GameEngine.collides(null, x0, y0+tmp, xm0, ym0+tmp, false);

			//second ray
			bool end = GameEngine.collides(null, x0, y0+tmp, xm1, ym1+tmp, false);

			if(begin || end) {
				if(DEBUG) {
					debugCollides = true;
				}

				if(begin) {
					// Linear interpolation with weights (1024 - u) and u over 1024, where u 256
					// puts the end a quarter of the way along; e.g. from x1 0 to x2 64, (768*0 +
					// 256*64) >> 10 = 16.
					xm0 = (((GENERATOR_UNIT-u)*x1)+(u*x2)) >> 10;
					ym0 = (((GENERATOR_UNIT-u)*y1)+(u*y2)) >> 10;
				}
				if(end) {		
					xm1 = (((GENERATOR_UNIT-u)*x2)+(u*x1)) >> 10;
					ym1 = (((GENERATOR_UNIT-u)*y2)+(u*y1)) >> 10;
				}

				u += GENERATOR_UNIT/4;
			}
			else {
				int begArc = getArctan(x0, y0, xm0, ym0);
				int endArc = getArctan(x0, y0, xm1, ym1);
				// getArctan angles are in 1/1024 degree; e.g. rays at 10 and 30 degrees with
				// a_weight 512 give 512 * 20480 >> 10 = 10240.
				smViewAngle = a_weight*(Math.abs(endArc-begArc)) >> 10;
				smAbsAngle = (begArc+endArc)/2;
				result = true;
				break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Returns a_cb, the source's max end, when its min end a_ca is at or beyond the target's min
	/// a_c0, and returns a_ca otherwise.
	/// </summary>
	private static int chooseViewPoint(int a_ca, int a_cb, int a_c0, int a_c1) {

		if(a_ca >= a_c0) {
			return a_cb;
		}

		return a_ca;
	}

	//go to corner "a_minPoint" ? MIN : MAX {for x}
	private static int getX(int a_index, bool a_minPoint) {

		// Pixel x of the min or max end of a face or border segment. Horizontal faces span a
		// block's width, vertical faces sit on a single x, and a top border entry spans the block
		// to the left of its xPos. The type's lift and the corner lift then move the point by one
		// pixel.
		int x = 0;
		int type = getType(a_index);
		int xPos = getXPos(a_index);

		switch(type) {
			case TYPE_BLOCK_UP:
			case TYPE_BLOCK_DOWN:
				x = xPos*BLOCK_WIDTH+(a_minPoint ? 0 : BLOCK_WIDTH-1);
				break;

			case TYPE_BLOCK_LEFT:
			case TYPE_BORDER_LEFT:
			case TYPE_BORDER_RIGHT:
				x = xPos*BLOCK_WIDTH;
				break;

			case TYPE_BLOCK_RIGHT:
				x = (xPos+1)*BLOCK_WIDTH;
				break;

			case TYPE_BORDER_UP:
				x = xPos*BLOCK_WIDTH+(a_minPoint ? -BLOCK_WIDTH+1 : 0);
				break;

			case TYPE_BORDER_DOWN:
				x = xPos*BLOCK_WIDTH+(a_minPoint ? 0 : BLOCK_WIDTH-1);
				break;
		}
		
		x += liftX[type];
		x += liftXCorner[getCorner(a_index)];
		
		return x;
	}
	
	//go to corner "a_minPoint" ? MIN : MAX {for y}
	private static int getY(int a_index, bool a_minPoint) {
		
		// Pixel y on the same scheme: vertical faces span a block's height, horizontal ones sit on
		// a single y, and a right border entry spans the block above its yPos.
		int y = 0;
		int type = getType(a_index);
		int yPos = getYPos(a_index);

		switch(type) {

			case TYPE_BLOCK_UP:
			case TYPE_BORDER_UP:
			case TYPE_BORDER_DOWN:
				y = yPos*BLOCK_HEIGHT;
				break;

			case TYPE_BLOCK_LEFT:
			case TYPE_BLOCK_RIGHT:
				y = yPos*BLOCK_HEIGHT+(a_minPoint ? 0 : BLOCK_HEIGHT-1);
				break;
				
			case TYPE_BLOCK_DOWN:
				y = (yPos+1)*BLOCK_HEIGHT;
				break;

			case TYPE_BORDER_LEFT:
				y = yPos*BLOCK_HEIGHT+(a_minPoint ? 0 : BLOCK_HEIGHT-1);
				break;

			case TYPE_BORDER_RIGHT:
				y = yPos*BLOCK_HEIGHT+(a_minPoint ? -BLOCK_HEIGHT+1 : 0);
				break;
		}

		y += liftY[type];
		y += liftYCorner[getCorner(a_index)];

		return y;
	}
	
	private static bool isAboveHorizon(int a_srcIndex, int a_dstIndex) {
		return true;
	}

	/// <summary>
	/// Angle of the line from (x0, y0) to (x1, y1) against the horizontal, from 0 to 90 degrees in
	/// 1/1024 degree, taken from absolute differences. The smaller difference over the larger,
	/// times 256, indexes smArctan; steep lines use 90 degrees minus the table value. Equal
	/// differences, including a zero-length line, give exactly 45 degrees. E.g. dx 100, dy 50 gives
	/// index 128.
	/// </summary>
	public static int getArctan(int a_x0, int a_y0, int a_x1, int a_y1) {
		int arctan = 90*GENERATOR_UNIT;
		int deltaX = Math.abs(a_x1-a_x0);
		int deltaY = Math.abs(a_y1-a_y0);
		
		if(deltaX > deltaY) {
			arctan = smArctan[deltaY*256/deltaX];
		}
		else if(deltaY > deltaX)
		{
			arctan = 90*GENERATOR_UNIT-smArctan[deltaX*256/deltaY];
		}
		else
		{	
			arctan = 45*GENERATOR_UNIT;
		}
		
		return arctan;
	}
  
	
  //BIT SHIFTING
  
  public static int getStatus(int a_value) {return (a_value >> BLOCK_STATUS_BIT) & BLOCK_STATUS_MASK;}
  public static int getCorner(int a_value) {return (a_value >> BLOCK_CORNER_BIT) & BLOCK_CORNER_MASK;}
  public static int getType(int a_value) {return (a_value >> BLOCK_TYPE_BIT) & BLOCK_TYPE_MASK;}
  public static int getXPos(int a_value) {return (a_value >> BLOCK_XPOS_BIT) & BLOCK_XPOS_MASK;}
  public static int getYPos(int a_value) {return (a_value >> BLOCK_YPOS_BIT) & BLOCK_YPOS_MASK;}
  public static int getReference(int a_value) {return (a_value >> BLOCK_TREF_BIT) & BLOCK_TREF_MASK;}

  /// <summary>
  /// Packs the fields at the BLOCK_*_BIT offsets; each value is masked first, so x or y above 31
  /// and references above 1023 wrap.
  /// </summary>
  public static int encodeIndex(
  	int a_status,
  	int a_corner,
  	int a_type,
  	int a_xpos,
  	int a_ypos,
  	int a_tref
  	) {

	return ((a_status & BLOCK_STATUS_MASK) << BLOCK_STATUS_BIT)
		| ((a_corner & BLOCK_CORNER_MASK) << BLOCK_CORNER_BIT)
		| ((a_type & BLOCK_TYPE_MASK) << BLOCK_TYPE_BIT)
		| ((a_xpos & BLOCK_XPOS_MASK) << BLOCK_XPOS_BIT)
		| ((a_ypos & BLOCK_YPOS_MASK) << BLOCK_YPOS_BIT)
		| ((a_tref & BLOCK_TREF_MASK) << BLOCK_TREF_BIT);
  }

	/// <summary>
	/// Turns each nonzero packed cell into its point value. The mean ray direction in the high 16
	/// bits becomes a 256-step angle index, e.g. 45 degrees (46080) gives 256 * 46080 / 368640 =
	/// 32, and that index yields the ball's horizontal and vertical travel. The horizontal travel
	/// is scaled by how the reaction time compares with the rows left below the cell, multiplied by
	/// 144000, the difference of the two thresholds, and divided by the averaged view angle in the
	/// low 16 bits.
	/// </summary>
	private static void fii2Difficulty() {
		
		//calculate the distance from the player until the ball crosses the paddle and the distance between 
		//if velocity is suitable then
		//the target area is the reciprocal of angle difference
		//if velocity is not suitable to allow reaction in time, then
		//the target area is a value representing the impossibility to reach ball in time

		for(int i = 0; i < GENERATION_AREA_HEIGHT; i++) {
			for(int j = 0; j < GENERATION_AREA_WIDTH; j++) {

				if(smDifficultyPoints[i][j] != 0) {

					int angleDifference = smDifficultyPoints[i][j] & 0xFFFF;
					int infTh = smDifficultyPoints[i][j] >> AREA_POSY_BIT & 0xFFFF;

					int infThA = 5040*GENERATOR_UNIT/256;
					int supTh = 41040*GENERATOR_UNIT/256;
					int horDistance = GameEngine.smBallSpeed/GameEngine.PHYSICS_UNIT_LENGTH*GameEngine.getCos(256*infTh/(360*GENERATOR_UNIT)) >> AREA_POSY_BIT;//cos(bA) * ball velocity -> how much the ball moves until it falls (o)
					int verDistance = GameEngine.smBallSpeed/GameEngine.PHYSICS_UNIT_LENGTH*GameEngine.getSin(256*infTh/(360*GENERATOR_UNIT)) >> AREA_POSY_BIT;//sin(bA) * ball velocity -> adjacent side (a)

					int degree = 0;
					
					// Both guards keep the divisor of degree nonzero; if either fails, degree is 0
					// and so is the cell's value.
					if(GENERATOR_UNIT-PLAYERS_REACTION_TIME_IN_MS*verDistance/(PLAYFIELD_HEIGHT-(GENERATION_AREA_OFFSET_Y+i+1)) != 0 && PLAYFIELD_HEIGHT-(GENERATION_AREA_OFFSET_Y+i+1) != 0) {
						degree = horDistance*GENERATOR_UNIT/(GENERATOR_UNIT-PLAYERS_REACTION_TIME_IN_MS*verDistance/(PLAYFIELD_HEIGHT-(GENERATION_AREA_OFFSET_Y+i+1)));
					}
					else {
						degree = 0;
					}
					
					smDifficultyPoints[i][j] = (supTh-infThA)*degree/angleDifference;
				}
			}
		}
	}
	
	
	//initialization procedures
	
	private static void initIndexTable() {
		
		// Fills smIndexes with the playfield borders in order around the field (bottom edge left
		// to right, right edge bottom to top, top edge right to left, left edge top to bottom),
		// with the first entry of each edge flagged as a corner. Four face entries (up, left,
		// down, right) follow for each block of the model under calculation, and each entry's
		// reference is its slot.
		int li, lj, type, xPos, yPos, blockRef, method;
		
		for(li = 0; li < NUM_OF_BLOCKS_ON_BORDERS; li++) {
			method = 0;
			if(li < PLAYFIELD_WIDTH) {
				method = (li == 0) ? BLOCK_CORNER_BL : BLOCK_CORNER_NONE;
				type = TYPE_BORDER_DOWN;
				xPos = li;
				yPos = PLAYFIELD_HEIGHT;
			}
			else if(li < PLAYFIELD_WIDTH+PLAYFIELD_HEIGHT) {
				method = (li == PLAYFIELD_WIDTH) ? BLOCK_CORNER_BR : BLOCK_CORNER_NONE;
				type = TYPE_BORDER_RIGHT;
				xPos = PLAYFIELD_WIDTH;
				yPos = PLAYFIELD_WIDTH+PLAYFIELD_HEIGHT-li;
			}
			else if(li < 2*PLAYFIELD_WIDTH+PLAYFIELD_HEIGHT) {
				method = (li == PLAYFIELD_WIDTH+PLAYFIELD_HEIGHT) ? BLOCK_CORNER_TR : BLOCK_CORNER_NONE;
				type = TYPE_BORDER_UP;
				xPos = 2*PLAYFIELD_WIDTH+PLAYFIELD_HEIGHT-li;
				yPos = 0;
			}
			else {
				method = (li == 2*PLAYFIELD_WIDTH+PLAYFIELD_HEIGHT) ? BLOCK_CORNER_TL : BLOCK_CORNER_NONE;
				type = TYPE_BORDER_LEFT;
				xPos = 0;
				yPos = li-(2*PLAYFIELD_WIDTH+PLAYFIELD_HEIGHT);
			}
			smIndexes[li] = encodeIndex(BLOCK_STATUS_VISIBLE, method, type, xPos, yPos, li);
		}

		lj = NUM_OF_BLOCKS_ON_BORDERS;
		blockRef = 0;
		while(lj < 4*smModelUnderCalculationRef[MODEL_LENGTH_OFFSET]+NUM_OF_BLOCKS_ON_BORDERS) {
			// blockRef / 4 selects the model block and blockRef % 4 the face type; only the x and
			// y of each triple are used, so each block is rated as a single cell.
			smIndexes[lj] = encodeIndex(BLOCK_STATUS_VISIBLE, BLOCK_CORNER_NONE, blockRef%4, smModelUnderCalculationRef[3*(blockRef/4)+1+MODEL_BLOCK_OFFSET], smModelUnderCalculationRef[3*(blockRef/4)+2+MODEL_BLOCK_OFFSET], lj);
			lj++;
			blockRef++;
		}
		smNumOfIndexes = 4*smModelUnderCalculationRef[MODEL_LENGTH_OFFSET]+NUM_OF_BLOCKS_ON_BORDERS;
		
		smIndexA = 0;
		smIndexB = PLAYFIELD_WIDTH;
	}

	/// <summary>
	/// The bottom border starts at full weight and every other entry at MIN_REFLECTION; indexing by
	/// slot works here because references equal slots right after initIndexTable.
	/// </summary>
	private static void initReflectionCoefficientTable() {
		for(int i = 0; i < smNumOfIndexes; i++) {
			smWeights[i] = (i < PLAYFIELD_WIDTH) ? MAX_REFLECTION : MIN_REFLECTION;
		}
	}
	
	private static void initDifficultyPointTable() {
		for(int i = 0; i < GENERATION_AREA_HEIGHT; i++) {
			for(int j = 0; j < GENERATION_AREA_WIDTH; j++) {
				smDifficultyPoints[i][j] = 0;
			}
		}
	}

	/// <summary>
	/// Copies smDifficultyPoints into a_pointField cell by cell; the target must already have
	/// GENERATION_AREA_HEIGHT rows of GENERATION_AREA_WIDTH cells.
	/// </summary>
	private static void copyDifficultyPointTable(int[][] a_pointField) {
					
		int sum = 0;
						
		for(int i = 0; i < GENERATION_AREA_HEIGHT; i++) {
			for(int j = 0; j < GENERATION_AREA_WIDTH; j++) {

				sum += a_pointField[i][j] = smDifficultyPoints[i][j];
			}
		}
	}

	//Debug routines

	private static void debugStoreViewAngle(int a_angle, int a_index, int a_x, int a_y) {
	}
	
	private static void printViewAngles() {
	}

	public static void printIndexInfo(int a_index) {}

	public static void printDifficultyMap(bool a_debug, bool viewAngle) {
	}

	public static void printReflectionCoefficientOfBlocks() {
	}

	public static void printReflectionCoefficientOfBorders() {
	}

	/// <summary>
	/// Resetting firstTime makes the next generate call rebuild the arrays released here. Field C
	/// is rebuilt empty, so its index goes back to -1 until the generator computes it again.
	/// </summary>
	public static void releaseGenerator() {
		// smDifficultyPoints and point fields A and B stay allocated; init replaces
		// smDifficultyPoints on the next generate.
		smAreas = null;
		smTempBlocks = null;
		smPointFieldC = null;
		smPointFieldIndexC = -1;
		smBlockCornerPoints = null;
		smTempQueue = null;
		firstTime = true;
	}
}
