public class IHighScoreVars
{
   /// <summary>
   /// -1 marks a score that did not make the list; list positions are never negative.
   /// </summary>
   public const int DID_NOT_MAKE_IT_TO_LIST = -1;
   public const int CHIPS_INDEX = -1;
   public const int ENTER_FROM_MENU = 0;
   public const int ENTER_FROM_GAME = 1;
   public const int APP_START = 2;
   public const int STATE_NOT_FINISHED = 0;
   public const int STATE_DONE = 1;
   /// <summary>
   /// Table 0 holds the brick pile; table 2 holds Ultimate points, as ElneNia.checkHighScore
   /// inserts them.
   /// </summary>
   public const int CATEGORY_BRICKPILE = 0;
   public const int CATEGORY_ARCADE_POINTS = 2;
}
