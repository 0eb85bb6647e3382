/*
 * Counter records are 44 bytes apart, so counter 1 has its value at bytes 46 and 47, its count at
 * 50 and 51, and its control at 52.
 */
namespace dePMD85 {
    public class i8253 : DbgMessage {
        public i8253()
            : base() {
            this.id = Debugger.STATE_8253;
            data = new byte[136];
        }

        public int getTimerValue(int index) {
            return getWord(index * 44 + 2);
        }

        public int getTimerCount(int index) {
            return getWord(index * 44 + 6);
        }

        public int getTimerControl(int index) {
            return getByte(index * 44 + 8);
        }
    }
}
