/*
 * A gauge item whose constructor ignores its arguments. Every setter and overridden Item method
 * does nothing, and the getters return 0 or false whatever was set. The mode constants are mutable
 * static fields, not const.
 */
namespace javax.microedition.lcdui
{
	using java.lang;

    public class Gauge : Item
    {
        /// <summary>
        /// INDEFINITE, at -1, lies outside the four mode values 0 to 3.
        /// </summary>
        public static int INDEFINITE			= -1;
        public static int CONTINUOUS_IDLE		= 0;
        public static int INCREMENTAL_IDLE		= 1;
        public static int CONTINUOUS_RUNNING	= 2;
        public static int INCREMENTAL_UPDATING	= 3;

        public Gauge(String label, bool interactive, int maxValue, int initialValue)
        {
        }

	    public override void addCommand(Command cmd) {
	    }

	    public int getMaxValue()	{
		    return 0;
	    }

	    public int getValue() {
		    return 0;
	    }

	    public bool isInteractive()	{
		    return false;
	    }

	    public override void setDefaultCommand(Command cmd) {
	    }

	    public override void setItemCommandListener(ItemCommandListener l) {
	    }

	    public override void setLabel(String label) {
	    }

	    public override void setLayout(int layout) {
	    }

	    public void setMaxValue(int maxValue) {
	    }

	    public override void setPreferredSize(int width, int height) {
	    }

	    public void setValue(int value) {
	    }
    }
}
