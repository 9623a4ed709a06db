/// <summary>
/// Maps resource names to integer IDs: a long run of compile-time constants whose hex values count
/// up without gaps inside each high-half group, then static fields that start at RID_INVALID, then
/// a few settings. The class has no methods and no instance fields, and callers read every member
/// through the class name. Const values are copied into calling code when it is compiled, so
/// changing one means recompiling every user. The static fields are read at run time and may be
/// assigned by other code before use. Every hex-valued constant is at least 0x10000, so the
/// sentinel -1 can never be mistaken for a real ID.
/// </summary>
public class ResourceIDsVars
{
    /// <summary>
    /// Sentinel meaning no resource. Being negative, it cannot equal any hex ID below, so one
    /// comparison against it is enough to detect an entry that was never assigned. Every static int
    /// field near the end of the class starts at this value.
    /// </summary>
    public const int RID_INVALID = -1;
    /// <summary>
    /// First group: the high 16 bits are 0x1 and the low 16 bits rise by one from 0 through 0xD,
    /// giving 14 distinct IDs from 0x10000 to 0x1000D. Every ID in the class must stay distinct,
    /// because a duplicate value would make two names select the same resource.
    /// </summary>
    public const int RID_DAT_FONT_HEAVY = 0x10000;
    public const int RID_DAT_FONT_LIGHT = 0x10001;
    public const int RID_DAT_LEVEL = 0x10002;
    public const int RID_DAT_SPACE_INVADERS = 0x10003;
    public const int RID_GFX_DC_LOGO = 0x10004;
    public const int RID_GFX_SOUND_ICON = 0x10005;
    public const int RID_GFX_VELMEVAN = 0x10006;
    public const int RID_GFX_SOFTKEY_ICON = 0x10007;
    public const int RID_GFX_MENU_SCROLL = 0x10008;
    /// <summary>
    /// The font pairs keep the same spacing: RID_DAT_FONT_HEAVY is 0x10000 and RID_GFX_FONT_HEAVY
    /// is 0x10009, and the LIGHT pair is 0x10001 and 0x1000A. Both gaps are 9 only because of the
    /// order of declaration; nothing here enforces that.
    /// </summary>
    public const int RID_GFX_FONT_HEAVY = 0x10009;
    public const int RID_GFX_FONT_LIGHT = 0x1000A;
    public const int RID_GFX_BBR_SPLASH = 0x1000B;
    public const int RID_SND_EFFECT = 0x1000C;
    public const int RID_SND_TITLEMUSIC = 0x1000D;
    /// <summary>
    /// From here the high half changes instead of the low half: 0x20000, 0x30000, 0x40000 and the
    /// following 0x50000 all have a low half of 0. Worked example: 0x30000 &gt;&gt; 16 is 3 and
    /// 0x30000 &amp; 0xFFFF is 0, so these IDs differ from each other only above bit 15.
    /// </summary>
    public const int RID_SND_INGAMEMUSIC1 = 0x20000;
    public const int RID_SND_INGAMEMUSIC2 = 0x30000;
    public const int RID_SND_INGAMEMUSIC3 = 0x40000;
    /// <summary>
    /// Opens the last group. Every constant from here through PALETTE_IDS has high half 0x5, and
    /// the low half rises by one per declaration, from 0 here to 0x23C (572) at
    /// ANM_INVADER_METAL_OPEN.
    /// </summary>
    public const int RID_SND_BOSSMUSIC = 0x50000;
    /// <summary>
    /// PALETTE_, PIXELDATA_, ANM_, SPR_ and IMG_ entries share one counter, so numeric order
    /// follows declaration order, not name. PALETTE_0 takes 0x50001 right after RID_SND_BOSSMUSIC,
    /// and the next name, of another kind, takes 0x50002.
    /// </summary>
    public const int PALETTE_0 = 0x50001;
    public const int ANM_BRICK_MEDIUM_METAL = 0x50002;
    /// <summary>
    /// A PIXELDATA_ suffix is not an offset. PIXELDATA_0 is 0x50003 and PIXELDATA_3 is 0x50006, but
    /// PIXELDATA_4 is 0x50008 because ANM_BRICK_MEDIUM_ORANGE took 0x50007 in between. Code must
    /// use the named constant rather than compute an ID from the number in a name.
    /// </summary>
    public const int PIXELDATA_0 = 0x50003;
    public const int PIXELDATA_1 = 0x50004;
    public const int PIXELDATA_2 = 0x50005;
    public const int PIXELDATA_3 = 0x50006;
    public const int ANM_BRICK_MEDIUM_ORANGE = 0x50007;
    public const int PIXELDATA_4 = 0x50008;
    /// <summary>
    /// The arrow sprites are scattered. SPR_ARROW_LEFT2 is 0x50009 while SPR_ARROW_LEFT1 is
    /// 0x50025, and the UP, DOWN and RIGHT pairs are spread out the same way. Neither direction nor
    /// index can be turned into an ID by arithmetic.
    /// </summary>
    public const int SPR_ARROW_LEFT2 = 0x50009;
    public const int PIXELDATA_5 = 0x5000A;
    public const int SPR_ICON_VIBRATION = 0x5000B;
    public const int PIXELDATA_6 = 0x5000C;
    public const int SPR_ICON_MOBILELEAGUE = 0x5000D;
    public const int PIXELDATA_7 = 0x5000E;
    public const int SPR_ICON_SOUNDEFFECTS_OFF = 0x5000F;
    public const int PIXELDATA_8 = 0x50010;
    public const int PIXELDATA_9 = 0x50011;
    /// <summary>
    /// The three paddle sizes are far apart: ANM_PADDLE_LARGE 0x50012, ANM_PADDLE_BASIC 0x50047 and
    /// ANM_PADDLE_SMALL 0x50051. A lookup by size therefore needs an explicit mapping to these
    /// constants, not a base plus an offset.
    /// </summary>
    public const int ANM_PADDLE_LARGE = 0x50012;
    public const int PIXELDATA_10 = 0x50013;
    public const int PIXELDATA_11 = 0x50014;
    public const int PIXELDATA_12 = 0x50015;
    public const int ANM_RECT_FONT_LARGE = 0x50016;
    public const int SPR_ARROW_DOWN2 = 0x50017;
    public const int PIXELDATA_13 = 0x50018;
    public const int SPR_ARROW_RIGHT1 = 0x50019;
    public const int PIXELDATA_14 = 0x5001A;
    public const int SPR_ICON_ABOUT = 0x5001B;
    public const int PIXELDATA_15 = 0x5001C;
    public const int SPR_ARROW_UP2 = 0x5001D;
    public const int PIXELDATA_16 = 0x5001E;
    public const int SPR_ICON_INSTRUCTIONS = 0x5001F;
    public const int PIXELDATA_17 = 0x50020;
    public const int IMG_WELBETIX_SPLASH = 0x50021;
    public const int PIXELDATA_18 = 0x50022;
    public const int SPR_ICON_RESTART = 0x50023;
    public const int PIXELDATA_19 = 0x50024;
    public const int SPR_ARROW_LEFT1 = 0x50025;
    public const int PIXELDATA_20 = 0x50026;
    public const int SPR_ARROW_DOWN1 = 0x50027;
    public const int PIXELDATA_21 = 0x50028;
    public const int IMG_VELMEVAN = 0x50029;
    public const int PIXELDATA_22 = 0x5002A;
    public const int SPR_ICON_MAINMENU = 0x5002B;
    public const int PIXELDATA_23 = 0x5002C;
    public const int ANM_BRICK_MEDIUM_RED = 0x5002D;
    public const int PIXELDATA_24 = 0x5002E;
    public const int SPR_ICON_PLAY = 0x5002F;
    public const int PIXELDATA_25 = 0x50030;
    public const int SPR_ICON_MULTIPLAYER = 0x50031;
    public const int PIXELDATA_26 = 0x50032;
    public const int IMG_SOUND_ICON = 0x50033;
    public const int PIXELDATA_27 = 0x50034;
    public const int SPR_ICON_RESET = 0x50035;
    public const int PIXELDATA_28 = 0x50036;
    public const int SPR_ICON_MUSIC_OFF = 0x50037;
    public const int PIXELDATA_29 = 0x50038;
    public const int SPR_ICON_VIBRATION_OFF = 0x50039;
    public const int SPR_ICON_LANGUAGE = 0x5003A;
    public const int PIXELDATA_30 = 0x5003B;
    public const int SPR_ICON_LOCK = 0x5003C;
    public const int PIXELDATA_31 = 0x5003D;
    public const int SPR_ICON_SINGLEPLAYER = 0x5003E;
    public const int PIXELDATA_32 = 0x5003F;
    public const int SPR_ICON_STAR = 0x50040;
    public const int PIXELDATA_33 = 0x50041;
    public const int SPR_ICON_SETTINGS = 0x50042;
    public const int PIXELDATA_34 = 0x50043;
    public const int SPR_ICON_SOUNDEFFECTS = 0x50044;
    public const int SPR_ICON_GETMOREGAMES = 0x50045;
    public const int PIXELDATA_35 = 0x50046;
    public const int ANM_PADDLE_BASIC = 0x50047;
    public const int IMG_SOFTKEY_ICON = 0x50048;
    public const int PIXELDATA_36 = 0x50049;
    public const int SPR_ARROW_UP1 = 0x5004A;
    public const int PIXELDATA_37 = 0x5004B;
    public const int ANM_RECT_FONT_SMALL = 0x5004C;
    public const int SPR_ARROW_RIGHT2 = 0x5004D;
    public const int PIXELDATA_38 = 0x5004E;
    public const int SPR_ICON_CONTINUE = 0x5004F;
    public const int PIXELDATA_39 = 0x50050;
    public const int ANM_PADDLE_SMALL = 0x50051;
    /// <summary>
    /// ANM_PADDLE_SMALL, ANM_BRICK_SHADOW_MEDIUM and ANM_EXPLOSION are three consecutive values,
    /// 0x50051 to 0x50053, with no PIXELDATA_ entry between them. Adjacency carries no meaning
    /// here, because the counter simply advances once per declaration.
    /// </summary>
    public const int ANM_BRICK_SHADOW_MEDIUM = 0x50052;
    public const int ANM_EXPLOSION = 0x50053;
    public const int PIXELDATA_40 = 0x50054;
    public const int PIXELDATA_41 = 0x50055;
    public const int PIXELDATA_42 = 0x50056;
    public const int PIXELDATA_43 = 0x50057;
    public const int PIXELDATA_44 = 0x50058;
    public const int PIXELDATA_45 = 0x50059;
    public const int PIXELDATA_46 = 0x5005A;
    public const int PIXELDATA_47 = 0x5005B;
    public const int SPR_ICON_TELLAFRIEND = 0x5005C;
    public const int PIXELDATA_48 = 0x5005D;
    public const int SPR_ICON_MUSIC = 0x5005E;
    /// <summary>
    /// The ANM_POWERUP_ IDs run from 0x5005F here to ANM_POWERUP_ROCKET at 0x501AE, with unrelated
    /// entries in between. No range check like min &lt;= id &lt;= max can tell a power-up ID from
    /// the others. A complete set of power-up IDs has to list each constant by name.
    /// </summary>
    public const int ANM_POWERUP_QUADSCORE = 0x5005F;
    public const int PIXELDATA_49 = 0x50060;
    public const int PIXELDATA_50 = 0x50061;
    public const int PIXELDATA_51 = 0x50062;
    public const int ANM_POWERUP_GRENADE = 0x50063;
    public const int PIXELDATA_52 = 0x50064;
    public const int PIXELDATA_53 = 0x50065;
    public const int PIXELDATA_54 = 0x50066;
    public const int PIXELDATA_55 = 0x50067;
    public const int PIXELDATA_56 = 0x50068;
    public const int PIXELDATA_57 = 0x50069;
    public const int ANM_POWERUP_SMALLPADDLE = 0x5006A;
    public const int ANM_POWERUP_SPEEDUPPADDLE = 0x5006B;
    public const int PIXELDATA_58 = 0x5006C;
    public const int PIXELDATA_59 = 0x5006D;
    public const int PIXELDATA_60 = 0x5006E;
    public const int PIXELDATA_61 = 0x5006F;
    public const int PIXELDATA_62 = 0x50070;
    public const int PIXELDATA_63 = 0x50071;
    public const int PIXELDATA_64 = 0x50072;
    public const int PIXELDATA_65 = 0x50073;
    public const int ANM_POWERUP_RANDOM = 0x50074;
    public const int PIXELDATA_66 = 0x50075;
    public const int PIXELDATA_67 = 0x50076;
    public const int PIXELDATA_68 = 0x50077;
    public const int ANM_POWERUP_MIRROR = 0x50078;
    public const int PIXELDATA_69 = 0x50079;
    public const int PIXELDATA_70 = 0x5007A;
    public const int PIXELDATA_71 = 0x5007B;
    public const int PIXELDATA_72 = 0x5007C;
    public const int PIXELDATA_73 = 0x5007D;
    public const int ANM_POWERUP_MAGNET = 0x5007E;
    public const int PIXELDATA_74 = 0x5007F;
    public const int PIXELDATA_75 = 0x50080;
    public const int PIXELDATA_76 = 0x50081;
    public const int PIXELDATA_77 = 0x50082;
    public const int PIXELDATA_78 = 0x50083;
    public const int PIXELDATA_79 = 0x50084;
    public const int ANM_POWERUP_WALL = 0x50085;
    public const int PIXELDATA_80 = 0x50086;
    public const int PIXELDATA_81 = 0x50087;
    public const int PIXELDATA_82 = 0x50088;
    public const int PIXELDATA_83 = 0x50089;
    public const int PIXELDATA_84 = 0x5008A;
    public const int PIXELDATA_85 = 0x5008B;
    public const int PIXELDATA_86 = 0x5008C;
    public const int PIXELDATA_87 = 0x5008D;
    public const int PIXELDATA_88 = 0x5008E;
    public const int PIXELDATA_89 = 0x5008F;
    public const int ANM_POWERUP_BIGPADDLE = 0x50090;
    public const int ANM_POWERUP_SLOWDOWNBALL = 0x50091;
    public const int PIXELDATA_90 = 0x50092;
    public const int PIXELDATA_91 = 0x50093;
    public const int PIXELDATA_92 = 0x50094;
    public const int PIXELDATA_93 = 0x50095;
    public const int PIXELDATA_94 = 0x50096;
    public const int ANM_POWERUP_TINYBALL = 0x50097;
    public const int PIXELDATA_95 = 0x50098;
    public const int PIXELDATA_96 = 0x50099;
    public const int PIXELDATA_97 = 0x5009A;
    /// <summary>
    /// Ball animations are not adjacent: ANM_BALL is 0x5009B, ANM_BALL_SHADOW 0x50129 and
    /// ANM_BALL_APPEAR 0x5017C, so each one has to be referenced by its own name.
    /// </summary>
    public const int ANM_BALL = 0x5009B;
    public const int PIXELDATA_98 = 0x5009C;
    public const int PIXELDATA_99 = 0x5009D;
    public const int PIXELDATA_100 = 0x5009E;
    public const int ANM_POWERUP_SPEEDUPBALL = 0x5009F;
    public const int PIXELDATA_101 = 0x500A0;
    public const int PIXELDATA_102 = 0x500A1;
    public const int PIXELDATA_103 = 0x500A2;
    public const int PIXELDATA_104 = 0x500A3;
    public const int PIXELDATA_105 = 0x500A4;
    public const int PIXELDATA_106 = 0x500A5;
    public const int ANM_POWERUP_TELEPORT = 0x500A6;
    public const int PIXELDATA_107 = 0x500A7;
    public const int PIXELDATA_108 = 0x500A8;
    public const int PIXELDATA_109 = 0x500A9;
    public const int PALETTE_1 = 0x500AA;
    /// <summary>
    /// The container states do not share a step: POSITIVE 0x500AB and NEUTRAL 0x500AF are 4 apart,
    /// and NEGATIVE is 0x500C9. The three must be kept as separate names and not derived from one
    /// base.
    /// </summary>
    public const int ANM_CONTAINER_POSITIVE = 0x500AB;
    public const int PIXELDATA_110 = 0x500AC;
    public const int PIXELDATA_111 = 0x500AD;
    public const int PIXELDATA_112 = 0x500AE;
    public const int ANM_CONTAINER_NEUTRAL = 0x500AF;
    public const int PIXELDATA_113 = 0x500B0;
    public const int PIXELDATA_114 = 0x500B1;
    public const int PIXELDATA_115 = 0x500B2;
    public const int ANM_POWERUP_SPLIT = 0x500B3;
    public const int PIXELDATA_116 = 0x500B4;
    public const int PIXELDATA_117 = 0x500B5;
    public const int PIXELDATA_118 = 0x500B6;
    public const int PIXELDATA_119 = 0x500B7;
    public const int ANM_POWERUP_DOUBLESCORE = 0x500B8;
    public const int PIXELDATA_120 = 0x500B9;
    public const int PIXELDATA_121 = 0x500BA;
    public const int PIXELDATA_122 = 0x500BB;
    public const int ANM_POWERUP_MULTIBALL = 0x500BC;
    public const int ANM_POWERUP_MIXUP = 0x500BD;
    public const int PIXELDATA_123 = 0x500BE;
    public const int PIXELDATA_124 = 0x500BF;
    public const int ANM_POWERUP_UNSTOPPABLE = 0x500C0;
    public const int PIXELDATA_125 = 0x500C1;
    public const int PIXELDATA_126 = 0x500C2;
    public const int PIXELDATA_127 = 0x500C3;
    public const int PIXELDATA_128 = 0x500C4;
    public const int PIXELDATA_129 = 0x500C5;
    public const int PIXELDATA_130 = 0x500C6;
    public const int ANM_POWERUP_EXTRAPADDLE = 0x500C7;
    public const int PIXELDATA_131 = 0x500C8;
    public const int ANM_CONTAINER_NEGATIVE = 0x500C9;
    public const int PIXELDATA_132 = 0x500CA;
    public const int PIXELDATA_133 = 0x500CB;
    public const int PIXELDATA_134 = 0x500CC;
    public const int ANM_POWERUP_SMARTBOMB = 0x500CD;
    public const int PIXELDATA_135 = 0x500CE;
    public const int PIXELDATA_136 = 0x500CF;
    public const int PIXELDATA_137 = 0x500D0;
    public const int PIXELDATA_138 = 0x500D1;
    public const int PIXELDATA_139 = 0x500D2;
    public const int ANM_POWERUP_SLOWPADDLE = 0x500D3;
    public const int ANM_POWERUP_FREEZESHOT = 0x500D4;
    public const int PIXELDATA_140 = 0x500D5;
    public const int PIXELDATA_141 = 0x500D6;
    public const int PIXELDATA_142 = 0x500D7;
    public const int PIXELDATA_143 = 0x500D8;
    public const int PIXELDATA_144 = 0x500D9;
    public const int PIXELDATA_145 = 0x500DA;
    public const int ANM_POWERUP_LASER = 0x500DB;
    public const int PIXELDATA_146 = 0x500DC;
    public const int PIXELDATA_147 = 0x500DD;
    public const int PIXELDATA_148 = 0x500DE;
    public const int PIXELDATA_149 = 0x500DF;
    /// <summary>
    /// Brick size and colour variants are interleaved with no fixed stride. ANM_BRICK_LARGE_YELLOW
    /// is 0x500E2 and ANM_BRICK_LARGE_YELLOWORANGE is 0x500E4, yet ANM_BRICK_MEDIUM_ORANGE sits
    /// back at 0x50007. A table that picks a brick by size and colour must store each constant
    /// explicitly.
    /// </summary>
    public const int ANM_BRICK_SMALL_YELLOWORANGE = 0x500E0;
    public const int PIXELDATA_150 = 0x500E1;
    public const int ANM_BRICK_LARGE_YELLOW = 0x500E2;
    public const int PIXELDATA_151 = 0x500E3;
    public const int ANM_BRICK_LARGE_YELLOWORANGE = 0x500E4;
    public const int PIXELDATA_152 = 0x500E5;
    public const int ANM_BRICK_LARGE_PINK = 0x500E6;
    public const int PIXELDATA_153 = 0x500E7;
    public const int ANM_BRICK_MEDIUM_BLUE = 0x500E8;
    public const int PIXELDATA_154 = 0x500E9;
    public const int ANM_BRICK_LARGE_PURPLE = 0x500EA;
    public const int PIXELDATA_155 = 0x500EB;
    public const int ANM_BRICK_LARGE_CYAN = 0x500EC;
    public const int PIXELDATA_156 = 0x500ED;
    public const int ANM_BRICK_SMALL_YELLOW = 0x500EE;
    public const int PIXELDATA_157 = 0x500EF;
    public const int ANM_BRICK_MEDIUM_GREEN = 0x500F0;
    public const int PIXELDATA_158 = 0x500F1;
    public const int ANM_BRICK_LARGE_RED = 0x500F2;
    public const int PIXELDATA_159 = 0x500F3;
    public const int ANM_BRICK_LARGE_BLUE = 0x500F4;
    public const int PIXELDATA_160 = 0x500F5;
    public const int ANM_BRICK_SMALL_REDORANGE = 0x500F6;
    public const int PIXELDATA_161 = 0x500F7;
    public const int ANM_BRICK_SMALL_BLUE = 0x500F8;
    public const int PIXELDATA_162 = 0x500F9;
    public const int ANM_BRICK_LARGE_ORANGE = 0x500FA;
    public const int ANM_BRICK_LARGE_ORANGERED = 0x500FB;
    public const int PIXELDATA_163 = 0x500FC;
    public const int ANM_BRICK_MEDIUM_YELLOWORANGE = 0x500FD;
    public const int ANM_BRICK_MEDIUM_YELLOW = 0x500FE;
    public const int PIXELDATA_164 = 0x500FF;
    public const int ANM_BRICK_MEDIUM_YELLOWGREEN = 0x50100;
    public const int PIXELDATA_165 = 0x50101;
    public const int ANM_BRICK_MEDIUM_CYAN = 0x50102;
    public const int PIXELDATA_166 = 0x50103;
    public const int ANM_BRICK_SMALL_RED = 0x50104;
    public const int PIXELDATA_167 = 0x50105;
    public const int ANM_BRICK_MEDIUM_PURPLE = 0x50106;
    public const int PIXELDATA_168 = 0x50107;
    public const int ANM_BRICK_LARGE_GREEN = 0x50108;
    public const int PIXELDATA_169 = 0x50109;
    public const int ANM_BRICK_SMALL_ORANGE = 0x5010A;
    public const int ANM_BRICK_SMALL_PURPLE = 0x5010B;
    public const int PIXELDATA_170 = 0x5010C;
    public const int ANM_BRICK_LARGE_YELLOWGREEN = 0x5010D;
    public const int PIXELDATA_171 = 0x5010E;
    public const int ANM_BRICK_SMALL_YELLOWGREEN = 0x5010F;
    public const int PIXELDATA_172 = 0x50110;
    public const int ANM_BRICK_SMALL_PINK = 0x50111;
    public const int PIXELDATA_173 = 0x50112;
    public const int ANM_BRICK_SMALL_CYAN = 0x50113;
    public const int PIXELDATA_174 = 0x50114;
    public const int ANM_BRICK_MEDIUM_PINK = 0x50115;
    public const int PIXELDATA_175 = 0x50116;
    public const int ANM_BRICK_KEY = 0x50117;
    public const int PIXELDATA_176 = 0x50118;
    public const int PIXELDATA_177 = 0x50119;
    public const int PIXELDATA_178 = 0x5011A;
    public const int PIXELDATA_179 = 0x5011B;
    public const int ANM_BRICK_MEDIUM_ROCK = 0x5011C;
    public const int PIXELDATA_180 = 0x5011D;
    public const int PIXELDATA_181 = 0x5011E;
    public const int ANM_BRICK_LARGE_UNBREAKABLE = 0x5011F;
    public const int PIXELDATA_182 = 0x50120;
    public const int ANM_BRICK_LARGE_METAL = 0x50121;
    public const int PIXELDATA_183 = 0x50122;
    public const int PIXELDATA_184 = 0x50123;
    public const int PIXELDATA_185 = 0x50124;
    public const int PIXELDATA_186 = 0x50125;
    public const int ANM_BRICK_MEDIUM_UNBREAKABLE = 0x50126;
    public const int PIXELDATA_187 = 0x50127;
    public const int ANM_EFFECT_BALL_CONTROL = 0x50128;
    public const int ANM_BALL_SHADOW = 0x50129;
    public const int PIXELDATA_188 = 0x5012A;
    public const int ANM_BRICK_BONUS = 0x5012B;
    public const int PIXELDATA_189 = 0x5012C;
    public const int PIXELDATA_190 = 0x5012D;
    public const int PIXELDATA_191 = 0x5012E;
    public const int PIXELDATA_192 = 0x5012F;
    public const int ANM_BRICK_SMALL_UNBREAKABLE = 0x50130;
    public const int PIXELDATA_193 = 0x50131;
    public const int ANM_BRICK_LARGE_ROCK = 0x50132;
    public const int PIXELDATA_194 = 0x50133;
    public const int PIXELDATA_195 = 0x50134;
    public const int ANM_BRICK_SMALL_ROCK = 0x50135;
    public const int PIXELDATA_196 = 0x50136;
    public const int PIXELDATA_197 = 0x50137;
    public const int ANM_BRICK_SMALL_METAL = 0x50138;
    public const int PIXELDATA_198 = 0x50139;
    public const int PIXELDATA_199 = 0x5013A;
    public const int PIXELDATA_200 = 0x5013B;
    public const int PIXELDATA_201 = 0x5013C;
    /// <summary>
    /// The two scrolling indicators are adjacent, 0x5013D and 0x5013E. That follows only from their
    /// order of declaration, so placing another entry between them would give the second one a new
    /// value.
    /// </summary>
    public const int ANM_SCROLLING_INDICATOR = 0x5013D;
    public const int ANM_SCROLLING_INDICATOR_DOWN = 0x5013E;
    public const int ANM_POWERUP_BALLCONTROL = 0x5013F;
    public const int PIXELDATA_202 = 0x50140;
    public const int PIXELDATA_203 = 0x50141;
    public const int PIXELDATA_204 = 0x50142;
    public const int ANM_POWERUP_NUKE = 0x50143;
    public const int PIXELDATA_205 = 0x50144;
    public const int PIXELDATA_206 = 0x50145;
    public const int PIXELDATA_207 = 0x50146;
    public const int PIXELDATA_208 = 0x50147;
    public const int PIXELDATA_209 = 0x50148;
    public const int PIXELDATA_210 = 0x50149;
    public const int PIXELDATA_211 = 0x5014A;
    public const int PIXELDATA_212 = 0x5014B;
    public const int ANM_POWERUP_REVERSABALL = 0x5014C;
    public const int PIXELDATA_213 = 0x5014D;
    public const int PIXELDATA_214 = 0x5014E;
    public const int ANM_POWERUP_MISSILO = 0x5014F;
    public const int PIXELDATA_215 = 0x50150;
    public const int PIXELDATA_216 = 0x50151;
    public const int PIXELDATA_217 = 0x50152;
    public const int PIXELDATA_218 = 0x50153;
    public const int PIXELDATA_219 = 0x50154;
    public const int PIXELDATA_220 = 0x50155;
    public const int PIXELDATA_221 = 0x50156;
    public const int ANM_BRICK_MEDIUM_ORANGERED = 0x50157;
    public const int PIXELDATA_222 = 0x50158;
    public const int ANM_BRICK_SMALL_ORANGERED = 0x50159;
    public const int ANM_BRICK_SMALL_GREEN = 0x5015A;
    public const int PIXELDATA_223 = 0x5015B;
    /// <summary>
    /// Each shadow is far from its paddle: BASIC is 0x50047 and BASIC_SHADOW 0x5015C, LARGE_SHADOW
    /// is 0x5019F and SMALL_SHADOW 0x501A1. The gap is 277 for one pair and different for the
    /// others.
    /// </summary>
    public const int ANM_PADDLE_BASIC_SHADOW = 0x5015C;
    public const int PIXELDATA_224 = 0x5015D;
    public const int PIXELDATA_225 = 0x5015E;
    public const int PIXELDATA_226 = 0x5015F;
    /// <summary>
    /// PALETTE_2 and PALETTE_3 are adjacent, 0x50160 and 0x50161. The eight PALETTE_ entries
    /// overall are 0x50001, 0x500AA, 0x50160, 0x50161, 0x50171, 0x501A5, 0x50205 and 0x5021E, so
    /// their suffix is not an offset from PALETTE_0.
    /// </summary>
    public const int PALETTE_2 = 0x50160;
    public const int PALETTE_3 = 0x50161;
    public const int ANM_MENU_LOGO = 0x50162;
    public const int PIXELDATA_227 = 0x50163;
    public const int PIXELDATA_228 = 0x50164;
    public const int PIXELDATA_229 = 0x50165;
    public const int PIXELDATA_230 = 0x50166;
    public const int PIXELDATA_231 = 0x50167;
    public const int PIXELDATA_232 = 0x50168;
    public const int PIXELDATA_233 = 0x50169;
    public const int PIXELDATA_234 = 0x5016A;
    public const int PIXELDATA_235 = 0x5016B;
    public const int PIXELDATA_236 = 0x5016C;
    public const int PIXELDATA_237 = 0x5016D;
    public const int PIXELDATA_238 = 0x5016E;
    public const int PIXELDATA_239 = 0x5016F;
    public const int PIXELDATA_240 = 0x50170;
    public const int PALETTE_4 = 0x50171;
    /// <summary>
    /// The four corner IDs are not in screen order: BOTTOMRIGHT is 0x50172, then TOPRIGHT 0x50174,
    /// TOPLEFT 0x50175 and BOTTOMLEFT 0x50176. PIXELDATA_241 takes 0x50173 in between.
    /// </summary>
    public const int ANM_MENU_CORNER_BOTTOMRIGHT = 0x50172;
    public const int PIXELDATA_241 = 0x50173;
    public const int ANM_MENU_CORNER_TOPRIGHT = 0x50174;
    public const int ANM_MENU_CORNER_TOPLEFT = 0x50175;
    public const int ANM_MENU_CORNER_BOTTOMLEFT = 0x50176;
    public const int ANM_ALPHATRAIL = 0x50177;
    public const int PIXELDATA_242 = 0x50178;
    public const int PIXELDATA_243 = 0x50179;
    public const int PIXELDATA_244 = 0x5017A;
    public const int PIXELDATA_245 = 0x5017B;
    public const int ANM_BALL_APPEAR = 0x5017C;
    public const int PIXELDATA_246 = 0x5017D;
    public const int PIXELDATA_247 = 0x5017E;
    public const int PIXELDATA_248 = 0x5017F;
    /// <summary>
    /// The break animations almost run in a row: SMALL 0x50180 and MEDIUM 0x50181, then
    /// ANM_LIFE_TOPHUD takes 0x50182 and LARGE comes at 0x50183. Computing SMALL plus 2 for the
    /// large break would give ANM_LIFE_TOPHUD.
    /// </summary>
    public const int ANM_BRICK_SMALL_BREAK = 0x50180;
    public const int ANM_BRICK_MEDIUM_BREAK = 0x50181;
    public const int ANM_LIFE_TOPHUD = 0x50182;
    public const int ANM_BRICK_LARGE_BREAK = 0x50183;
    /// <summary>
    /// The fade variants break size order: SMALL is 0x50184 and LARGE 0x50185, while MEDIUM is
    /// 0x5018D, eight places later.
    /// </summary>
    public const int ANM_BRICK_SMALL_FADETOWHITE = 0x50184;
    public const int ANM_BRICK_LARGE_FADETOWHITE = 0x50185;
    public const int ANM_EFFECT_MINE_CHAIN = 0x50186;
    public const int PIXELDATA_249 = 0x50187;
    public const int ANM_EFFECT_MINE_BOMB = 0x50188;
    public const int PIXELDATA_250 = 0x50189;
    public const int PIXELDATA_251 = 0x5018A;
    public const int PIXELDATA_252 = 0x5018B;
    public const int PIXELDATA_253 = 0x5018C;
    public const int ANM_BRICK_MEDIUM_FADETOWHITE = 0x5018D;
    public const int ANM_EFFECT_UNSTOPPABLE_BALL = 0x5018E;
    public const int PIXELDATA_254 = 0x5018F;
    public const int PIXELDATA_255 = 0x50190;
    public const int PIXELDATA_256 = 0x50191;
    public const int PIXELDATA_257 = 0x50192;
    public const int ANM_CONTAINER_SHADOW = 0x50193;
    public const int PIXELDATA_258 = 0x50194;
    public const int PIXELDATA_259 = 0x50195;
    public const int ANM_EFFECT_UNSTOPPABLE_TRAIL = 0x50196;
    public const int PIXELDATA_260 = 0x50197;
    public const int PIXELDATA_261 = 0x50198;
    public const int PIXELDATA_262 = 0x50199;
    public const int ANM_EFFECT_GRENADE = 0x5019A;
    public const int PIXELDATA_263 = 0x5019B;
    public const int PIXELDATA_264 = 0x5019C;
    public const int PIXELDATA_265 = 0x5019D;
    public const int PIXELDATA_266 = 0x5019E;
    public const int ANM_PADDLE_LARGE_SHADOW = 0x5019F;
    public const int PIXELDATA_267 = 0x501A0;
    public const int ANM_PADDLE_SMALL_SHADOW = 0x501A1;
    public const int PIXELDATA_268 = 0x501A2;
    public const int PIXELDATA_269 = 0x501A3;
    public const int PIXELDATA_270 = 0x501A4;
    public const int PALETTE_5 = 0x501A5;
    public const int ANM_EFFECT_FREEZESHOT_ALPHATRAIL = 0x501A6;
    public const int PIXELDATA_271 = 0x501A7;
    public const int PIXELDATA_272 = 0x501A8;
    public const int PIXELDATA_273 = 0x501A9;
    public const int PIXELDATA_274 = 0x501AA;
    public const int PIXELDATA_275 = 0x501AB;
    public const int ANM_EFFECT_FREEZESHOT_BALL = 0x501AC;
    public const int PIXELDATA_276 = 0x501AD;
    public const int ANM_POWERUP_ROCKET = 0x501AE;
    public const int PIXELDATA_277 = 0x501AF;
    public const int PIXELDATA_278 = 0x501B0;
    public const int PIXELDATA_279 = 0x501B1;
    public const int PIXELDATA_280 = 0x501B2;
    public const int PIXELDATA_281 = 0x501B3;
    public const int PIXELDATA_282 = 0x501B4;
    public const int ANM_EFFECT_FREEZESHOT_SNOWFLAKE = 0x501B5;
    public const int PIXELDATA_283 = 0x501B6;
    public const int PIXELDATA_284 = 0x501B7;
    public const int PIXELDATA_285 = 0x501B8;
    public const int PIXELDATA_286 = 0x501B9;
    public const int ANM_EFFECT_ROCKET = 0x501BA;
    public const int PIXELDATA_287 = 0x501BB;
    public const int PIXELDATA_288 = 0x501BC;
    public const int PIXELDATA_289 = 0x501BD;
    public const int PIXELDATA_290 = 0x501BE;
    /// <summary>
    /// The collected-power-up animations happen to be three apart: NEUTRAL 0x501BF, POSITIVE
    /// 0x501C2, NEGATIVE 0x501C5. Their order differs from the container constants, where POSITIVE
    /// has the lowest value of the three.
    /// </summary>
    public const int ANM_POWERUP_COLLECTED_NEUTRAL = 0x501BF;
    public const int PIXELDATA_291 = 0x501C0;
    public const int PIXELDATA_292 = 0x501C1;
    public const int ANM_POWERUP_COLLECTED_POSITIVE = 0x501C2;
    public const int PIXELDATA_293 = 0x501C3;
    public const int PIXELDATA_294 = 0x501C4;
    public const int ANM_POWERUP_COLLECTED_NEGATIVE = 0x501C5;
    public const int PIXELDATA_295 = 0x501C6;
    public const int PIXELDATA_296 = 0x501C7;
    public const int ANM_PADDLE_SMALL_BREAK = 0x501C8;
    public const int ANM_EFFECT_NUKE_CIRCLE = 0x501C9;
    public const int PIXELDATA_297 = 0x501CA;
    public const int ANM_EFFECT_BALLCONTROL_RIGHT = 0x501CB;
    public const int PIXELDATA_298 = 0x501CC;
    public const int PIXELDATA_299 = 0x501CD;
    public const int ANM_PADDLE_BASIC_BREAK = 0x501CE;
    public const int ANM_EFFECT_BALLCONTROL_IDLE = 0x501CF;
    public const int PIXELDATA_300 = 0x501D0;
    public const int PIXELDATA_301 = 0x501D1;
    public const int PIXELDATA_302 = 0x501D2;
    public const int PIXELDATA_303 = 0x501D3;
    public const int ANM_EFFECT_BALLCONTROL_LEFT = 0x501D4;
    public const int ANM_PADDLE_LARGE_BREAK = 0x501D5;
    public const int PIXELDATA_304 = 0x501D6;
    public const int PIXELDATA_305 = 0x501D7;
    public const int PIXELDATA_306 = 0x501D8;
    public const int PIXELDATA_307 = 0x501D9;
    public const int PIXELDATA_308 = 0x501DA;
    public const int PIXELDATA_309 = 0x501DB;
    public const int PIXELDATA_310 = 0x501DC;
    public const int PIXELDATA_311 = 0x501DD;
    public const int PIXELDATA_312 = 0x501DE;
    public const int PIXELDATA_313 = 0x501DF;
    public const int PIXELDATA_314 = 0x501E0;
    public const int ANM_BRICK_MINIGAME_BREAK = 0x501E1;
    public const int PIXELDATA_315 = 0x501E2;
    public const int PIXELDATA_316 = 0x501E3;
    public const int PIXELDATA_317 = 0x501E4;
    public const int PIXELDATA_318 = 0x501E5;
    public const int PIXELDATA_319 = 0x501E6;
    public const int PIXELDATA_320 = 0x501E7;
    public const int PIXELDATA_321 = 0x501E8;
    public const int PIXELDATA_322 = 0x501E9;
    public const int ANM_BRICK_KEY_BREAK = 0x501EA;
    public const int ANM_WAVE = 0x501EB;
    public const int ANM_BRICK_BONUS_BREAK = 0x501EC;
    /// <summary>
    /// Snake parts are spread out: LEFT 0x501ED, RIGHT 0x501F3, BODY 0x5020C, DOWN 0x5020E and UP
    /// 0x50214, so direction handling must map each case to its own constant.
    /// </summary>
    public const int ANM_SNAKE_LEFT = 0x501ED;
    public const int PIXELDATA_323 = 0x501EE;
    public const int ANM_BRICK_MINIGAME = 0x501EF;
    public const int PIXELDATA_324 = 0x501F0;
    public const int PIXELDATA_325 = 0x501F1;
    public const int PIXELDATA_326 = 0x501F2;
    public const int ANM_SNAKE_RIGHT = 0x501F3;
    public const int ANM_PADDLE_BASIC_APPEAR = 0x501F4;
    public const int ANM_CONTAINER_APPEAR = 0x501F5;
    public const int ANM_RECT_FONT_LARGE_ABC = 0x501F6;
    public const int ANM_SPARKLE = 0x501F7;
    public const int PIXELDATA_327 = 0x501F8;
    public const int PIXELDATA_328 = 0x501F9;
    public const int ANM_EFFECT_GUNS_GUN = 0x501FA;
    public const int PIXELDATA_329 = 0x501FB;
    public const int PIXELDATA_330 = 0x501FC;
    public const int ANM_EFFECT_GUNS_BULLET = 0x501FD;
    public const int PIXELDATA_331 = 0x501FE;
    public const int ANM_FLASH = 0x501FF;
    public const int PIXELDATA_332 = 0x50200;
    public const int PIXELDATA_333 = 0x50201;
    public const int ANM_SCROLLING_PARTICLE = 0x50202;
    public const int PIXELDATA_334 = 0x50203;
    public const int PIXELDATA_335 = 0x50204;
    public const int PALETTE_6 = 0x50205;
    public const int ANM_MENU_CENTER_BOTTOM = 0x50206;
    public const int PIXELDATA_336 = 0x50207;
    public const int ANM_MENU_CENTER_TOP = 0x50208;
    public const int ANM_ARROW_LEFT = 0x50209;
    public const int PIXELDATA_337 = 0x5020A;
    public const int ANM_ARROW_RIGHT = 0x5020B;
    public const int ANM_SNAKE_BODY = 0x5020C;
    public const int PIXELDATA_338 = 0x5020D;
    public const int ANM_SNAKE_DOWN = 0x5020E;
    public const int PIXELDATA_339 = 0x5020F;
    /// <summary>
    /// The achievement icons are 2 and 4 apart: EMPTY 0x50210, ICON 0x50212 and INGAME 0x50216,
    /// each followed by a PIXELDATA_ entry.
    /// </summary>
    public const int ANM_ACHIEVEMENT_ICON_EMPTY = 0x50210;
    public const int PIXELDATA_340 = 0x50211;
    public const int ANM_ACHIEVEMENT_ICON = 0x50212;
    public const int PIXELDATA_341 = 0x50213;
    public const int ANM_SNAKE_UP = 0x50214;
    public const int PIXELDATA_342 = 0x50215;
    public const int ANM_ACHIEVEMENT_ICON_INGAME = 0x50216;
    public const int PIXELDATA_343 = 0x50217;
    public const int PIXELDATA_344 = 0x50218;
    public const int PIXELDATA_345 = 0x50219;
    /// <summary>
    /// These mode and profile icons share the 0x5 group with the menu icons declared near its
    /// start: SPR_ICON_PLAY is 0x5002F, while SPR_ICON_INFINITEMODE is 0x5021A.
    /// </summary>
    public const int SPR_ICON_INFINITEMODE = 0x5021A;
    public const int PIXELDATA_346 = 0x5021B;
    public const int SPR_ICON_CLASSICMODE = 0x5021C;
    public const int PIXELDATA_347 = 0x5021D;
    public const int PALETTE_7 = 0x5021E;
    public const int SPR_ICON_PROFILE = 0x5021F;
    public const int PIXELDATA_348 = 0x50220;
    public const int SPR_ICON_ACHIEVEMENTS = 0x50221;
    public const int PIXELDATA_349 = 0x50222;
    public const int SPR_ICON_MILESTONES = 0x50223;
    public const int PIXELDATA_350 = 0x50224;
    public const int SPR_ICON_TIMEATTACK = 0x50225;
    public const int PIXELDATA_351 = 0x50226;
    public const int ANM_RECT_BONUS_SYMBOL = 0x50227;
    public const int ANM_RECT_BOSS_SYMBOL = 0x50228;
    /// <summary>
    /// No fixed offset links an open frame to a closed one. NORMAL_OPEN 0x50229 and NORMAL_CLOSED
    /// 0x50232 are 9 apart, ROCK_CLOSED 0x5022C comes before ROCK_OPEN 0x50231 with a gap of 5, and
    /// METAL_CLOSED 0x50233 to METAL_OPEN 0x5023C is 9 again.
    /// </summary>
    public const int ANM_INVADER_NORMAL_OPEN = 0x50229;
    public const int PIXELDATA_352 = 0x5022A;
    public const int PIXELDATA_353 = 0x5022B;
    public const int ANM_INVADER_ROCK_CLOSED = 0x5022C;
    public const int PIXELDATA_354 = 0x5022D;
    public const int PIXELDATA_355 = 0x5022E;
    public const int PIXELDATA_356 = 0x5022F;
    public const int PIXELDATA_357 = 0x50230;
    public const int ANM_INVADER_ROCK_OPEN = 0x50231;
    public const int ANM_INVADER_NORMAL_CLOSED = 0x50232;
    public const int ANM_INVADER_METAL_CLOSED = 0x50233;
    public const int PIXELDATA_358 = 0x50234;
    public const int PIXELDATA_359 = 0x50235;
    public const int PIXELDATA_360 = 0x50236;
    public const int PIXELDATA_361 = 0x50237;
    public const int PIXELDATA_362 = 0x50238;
    public const int PIXELDATA_363 = 0x50239;
    public const int PIXELDATA_364 = 0x5023A;
    public const int PIXELDATA_365 = 0x5023B;
    public const int ANM_INVADER_METAL_OPEN = 0x5023C;

    /// <summary>
    /// Continues the same counter, one past ANM_INVADER_METAL_OPEN (0x5023C + 1 = 0x5023D). A new
    /// constant appended to the 0x5 group would collide with this value unless this one moves
    /// along.
    /// </summary>
    public const int PALETTE_IDS = 0x5023D;

    /// <summary>
    /// A decimal count, not an ID. Nothing in this class derives it from the constants above, so
    /// adding or removing an ID leaves it unchanged unless someone edits it by hand. Being const,
    /// its value is compiled into every caller.
    /// </summary>
    public const int NUMBER_OF_RESOURCES = 583;

    /// <summary>
    /// Also a fixed decimal count that nothing here computes from the declarations, and like the
    /// other consts it is copied into callers when they are compiled.
    /// </summary>
    public const int NUMBER_OF_IMAGES = 8;

    /// <summary>
    /// Unlike everything above, these are static fields, not const. Each starts at RID_INVALID and
    /// can be given a real ID at run time, and callers read the current value instead of a
    /// compiled-in copy. Because RID_INVALID is a const, every initializer yields -1 whatever order
    /// static initialization runs in. Code reading any of these should check for RID_INVALID before
    /// using the value as an ID.
    /// </summary>
    public static int RID_GFX_FREE_TRIAL_LOGO = RID_INVALID;
    public static int RID_GFX_OPERATOR_LOGO = RID_INVALID;
    public static int RID_GFX_PREVIEW_TAG = RID_INVALID;

    public static int RID_GFX_GET_2D = RID_INVALID;
    public static int RID_GFX_GET_3D = RID_INVALID;

    public static int RID_GFX_LEFT_ARROW = RID_INVALID;
    public static int RID_GFX_RIGHT_ARROW = RID_INVALID;

    /// <summary>
    /// The three RID_GFX_GMG_ fields are numbered 1 to 3, but each is a separate field set on its
    /// own. There is no array, so code that handles them as a list has to name all three.
    /// </summary>
    public static int RID_GFX_GMG_GAME1 = RID_INVALID;
    public static int RID_GFX_GMG_GAME2 = RID_INVALID;
    public static int RID_GFX_GMG_GAME3 = RID_INVALID;

    /// <summary>
    /// These five fields form one group only by their shared prefix. Each holds -1 until something
    /// assigns it, and one being set says nothing about the others.
    /// </summary>
    public static int RID_GFX_FREE_TRIAL_TILE = RID_INVALID;
    public static int RID_GFX_FREE_TRIAL_TEXT_BOX = RID_INVALID;
    public static int RID_GFX_FREE_TRIAL_TEXT_AREA = RID_INVALID;
    public static int RID_GFX_FREE_TRIAL_DOWNLOAD_LOGO = RID_INVALID;
    public static int RID_GFX_FREE_TRIAL_NEW_LOGO = RID_INVALID;
    public static int RID_GFX_GHOST_PADDLE = RID_INVALID;
    
	/// <summary>
	/// Shares the ANM_RECT_FONT_LARGE prefix with the constants 0x50016 and 0x501F6, but unlike
	/// them it is a field that holds -1 until assigned. Code that treats all ANM_ names alike must
	/// still check this one for RID_INVALID.
	/// </summary>
	public static int ANM_RECT_FONT_LARGE_REFLECTION = RID_INVALID;
    public static int ANM_POWERUP_GUNS = RID_INVALID;
    public static int ANM_EFFECT_MAGNET = RID_INVALID;
    public static int ANM_EFFECT_MAGNET_UP = RID_INVALID;
    public static int ANM_CONTAINER_APPEAR_NEGATIVE = RID_INVALID;
    public static int ANM_CONTAINER_APPEAR_NEUTRAL = RID_INVALID;
    public static int ANM_CONTAINER_APPEAR_POSITIVE = RID_INVALID;
    public static int ANM_RECT_FONT_SMALL_ABC = RID_INVALID;
    /// <summary>
    /// Related names live on both sides of the const/static split. ANM_BRICK_LARGE_ROCK (0x50132)
    /// and ANM_BRICK_LARGE_BREAK (0x50183) are constants, but this combined name starts unset.
    /// </summary>
    public static int ANM_BRICK_LARGE_ROCK_BREAK = RID_INVALID;
    public static int ANM_MENUBG_SHAPE = RID_INVALID;
    public static int ANM_BALL_SPARKS = RID_INVALID;
    public static int ANM_LOGO_SPLASH = RID_INVALID;
    public static int ANM_FADE = RID_INVALID;
    public static int ANM_TOUCHPAD = RID_INVALID;
    /// <summary>
    /// IMG_BBR_SPLASH starts at -1, while the similarly named RID_GFX_BBR_SPLASH is the constant
    /// 0x1000B. The two are independent, and assigning one does not change the other.
    /// </summary>
    public static int IMG_BBR_SPLASH = RID_INVALID;
	
	/// <summary>
	/// The RID_IPHONE_ fields up to RID_IPHONE_ACH_FULL follow the same rule as the other static
	/// fields: -1 until assigned, and meant to be compared against RID_INVALID before use.
	/// </summary>
	public static int RID_IPHONE_MENU_BUTTON_LOCKED = RID_INVALID;
	public static int RID_IPHONE_MENU_BUTTON_SELECTED = RID_INVALID;
	public static int RID_IPHONE_MENU_BUTTON_UNSELECTED = RID_INVALID;
	public static int RID_IPHONE_PAUSE = RID_INVALID;
	public static int RID_IPHONE_BACK = RID_INVALID;
	public static int RID_IPHONE_SKIP = RID_INVALID;
	public static int RID_IPHONE_LOADING_BG = RID_INVALID;
	public static int RID_IPHONE_LOADING = RID_INVALID;
	public static int RID_IPHONE_LOADING_BAR_FILLER = RID_INVALID;	
	public static int RID_IPHONE_ACH_EMPTY = RID_INVALID;
	public static int RID_IPHONE_ACH_FULL = RID_INVALID;
	public static int RID_GFX_POSTER_IMAGE = RID_INVALID;
	/// <summary>
	/// SPR_ICON_EXIT is a field, while every other SPR_ICON_ name above is a constant, so it alone
	/// can still be -1 when the icons are read.
	/// </summary>
	public static int SPR_ICON_EXIT = RID_INVALID;
	public static int RID_SND_EMPTY = RID_INVALID;
	
	/// <summary>
	/// Both start unset, unlike the constant RID_SND_EFFECT (0x1000C). A sound lookup that passes
	/// one of these on without checking would receive -1.
	/// </summary>
	public static int RID_SND_FX_BALL_BREAKS_BRICK = RID_INVALID;
	public static int RID_SND_FX_BALL_HITS_PADDLE = RID_INVALID;
	
	/// <summary>
	/// These mirror the HEAVY and LIGHT font pairs, which are constants (0x10000/0x10009 and
	/// 0x10001/0x1000A). Here the DAT and GFX halves are separate fields that each stay -1 until
	/// assigned.
	/// </summary>
	public static int RID_GFX_FONT_SOFTKEY = RID_INVALID;
	public static int RID_DAT_FONT_SOFTKEY = RID_INVALID;
	public static int RID_GFX_SOFTKEY_RETURN = RID_INVALID;
	
	// Virtual pad and mouse pointer
	public static int RID_GFX_MOUSE_POINTER_IMAGE = RID_INVALID;
	/// <summary>
	/// Starts at -1 like the field above it and can be assigned at run time.
	/// </summary>
	public static int RID_GFX_VIRTUAL_KEY_PAD = RID_INVALID;
	
	// GFL localization
	public static int RID_LOCALIZATION_MAPPING = RID_INVALID;
	
	/// <summary>
	/// A static string rather than a const, so it can be changed at run time, and readers see the
	/// current value instead of one fixed when they were compiled. Nothing in this class builds a
	/// path or extension from it.
	/// </summary>
	public static string RESOURCE_BINARY_FILE = "r";
	
	/// <summary>
	/// Starts false. Being static rather than const, it can be switched at run time, and any code
	/// that reads it sees the latest value assigned.
	/// </summary>
	public static bool USE_UNPACKED_RESOURCES = false;
}
