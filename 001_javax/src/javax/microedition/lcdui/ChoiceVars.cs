using System.Drawing.Text;

namespace javax.microedition.lcdui
{
    /// <summary>
    /// Holds the choice type and text wrap constants as plain integers.
    /// </summary>
    public sealed class ChoiceVars
	{
		//	================================================================================
		//	static members
		//	--------------------------------------------------------------------------------
		// Exclusive choice
		public const int EXCLUSIVE = 1;

		// Multiple choice - there is a select/unselect for each item.
		public const int MULTIPLE = 2;

		// This is an implicit List.  Used for creating a type 'find one' menu
		public const int IMPLICIT = 3;

		// This is a variation of an exclusive choice where the current
		// selection is displayed and the available items appear as a popup.
		public const int POPUP = 4;

		// Default constraint - use any text wrapping arrangement supported by the device
		public const int TEXT_WRAP_DEFAULT = 0;

		// Constraint - use text wrapping for this list.  Not applicable to IMPLICIT lists.
		public const int TEXT_WRAP_ON = 1;

		// Constraint -don't use text wrapping for this list. Not applicable to IMPLICIT lists.
		public const int TEXT_WRAP_OFF = 2;
	}
}
