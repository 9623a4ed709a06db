/*
 * Declares a message type whose setters accept an address and data but keep neither.
 */
namespace com.samsung.util {
    public class SM : java.lang.Object {
        public void setDestAddress(java.lang.String address) {}
        public void setData(java.lang.String data) {}
        public SM() {}
    }
}
