/*
 * Declares the text field API with the MIDP constraint constants; the constructor and mutators
 * store nothing, and the queries return zero or null.
 */
using System;

namespace javax.microedition.lcdui
{
	/// <summary>
	/// Editable text field
	/// </summary>
	public class TextField : Item
	{
		//MIDP stuff
		public static int ANY = 0;
		public static int EMAILADDR = 1;
		public static int NUMERIC = 2;
		public static int PHONENUMBER = 3;
		public static int URL = 4;
		public static int DECIMAL = 5;

		/// <summary>
		/// The modifier flags are single bits above the low 16 bits used by the input types.
		/// PASSWORD is 1&lt;&lt;16 and INITIAL_CAPS_SENTENCE is 1&lt;&lt;21, so each combines with
		/// a type by OR.
		/// </summary>
		public static int PASSWORD = 65536;
		public static int UNEDITABLE = 131072;
		public static int SENSITIVE = 262144;
		public static int NON_PREDICTIVE = 524288;

		public static int INITIAL_CAPS_WORD = 1048576;
		public static int INITIAL_CAPS_SENTENCE = 2097152;

		/// <summary>
		/// Masking recovers the input type: NUMERIC | PASSWORD is 65538, and 65538 &amp; 65535
		/// gives 2, which is NUMERIC.
		/// </summary>
		public static int CONSTRAINT_MASK = 65535;

		public TextField(java.lang.String label, java.lang.String text, int maxSize, int constraints)
		{}

		public void delete(int offset, int length)
		{}

		public int getCaretPosition()
		{return 0;}

		public int getChars(char[] data)
		{return 0;}

		public int getConstraints()
		{return 0;}

		public int getMaxSize()
		{return 0;}

		public java.lang.String getString()
		{return null;}

		public void insert(char[] data, int offset, int length, int position)
		{}
			
		public void insert(java.lang.String src, int position)
		{}

		public void setChars(char[] data, int offset, int length)
		{}			
		    
		public void setConstraints(int constraints)
		{}	
		    
		public void setInitialInputMode(java.lang.String characterSubset)
		{}	

		public int setMaxSize(int maxSize)
		{return 0;}	

		public void setString(java.lang.String text)
		{}	
		    
		public int size()
		{return 0;}	
	}
}
