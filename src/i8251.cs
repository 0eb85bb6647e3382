/*
 * A read-only view of a 92-byte state block from the emulator, exposing only bytes 5, 6 and 7 as
 * single values.
 */
namespace dePMD85
{
    public class i8251 : DbgMessage
    {
        public i8251() : base() {
            this.id = Debugger.STATE_8251;
            data = new byte[92];
        }

        public int status {
            get {
                return getByte(5);
            }
        }

        public int control {
            get {
                return getByte(6);
            }
        }

        public int Mode {
            get {
                return getByte(7);
            }
        }
    }
}
