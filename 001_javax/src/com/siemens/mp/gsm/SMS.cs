/*
 * Both send overloads accept a number and a payload and return 0, doing nothing else.
 */
namespace com.siemens.mp.gsm
{
	using java.lang;

    public class SMS : Object
    {
	    public static int send(String number, sbyte[] data)
	    {
		    return 0;
	    }

	    public static int send(String number, String data)
	    {
		    return 0;
	    }
    }
}
