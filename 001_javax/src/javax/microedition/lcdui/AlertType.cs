/*
 * Declares five alert types as static fields that nothing here assigns, so they stay null.
 * playSound always returns false.
 */
using System;

namespace javax.microedition.lcdui
{
    public class AlertType : java.lang.Object
    {
        public static AlertType ALARM;
        public static AlertType CONFIRMATION;
        public static AlertType ERROR;
        public static AlertType INFO;
        public static AlertType WARNING;
        protected AlertType() {
        }
        public bool playSound(Display display) {
            return false;
        }
    }
}
