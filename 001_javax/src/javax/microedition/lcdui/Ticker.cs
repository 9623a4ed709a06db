/*
 * The ticker does not keep the text passed in, and getString returns null.
 */
namespace javax.microedition.lcdui
{
	using java.lang;

	public class Ticker : Object
	{
		public Ticker(String str) {
		}

		public String getString() {
			return null;
		}

		public void setString(String str) {
		}
	}
}
