/*
 * Declares a phone book type whose getMDN returns null and whose constructor does nothing.
 */
namespace com.siemens.mp.gsm {
    public class PhoneBook : java.lang.Object {
        public static java.lang.String[] getMDN() {return null;}
        public PhoneBook() {}
    }
}
