/*
 * Views of state blocks that share one layout: byte 0 is the control value, outputs start at byte
 * 1 and inputs at byte 4. The base allocates no array, so each subclass sets its own id and block
 * size.
 */
namespace dePMD85 {
    public class i8255 : DbgMessage {
        public int Control {
            get {
                return data[0];
            }
        }

        public int getOutput(int index) {
            return data[1 + index];
        }

        public int getInput(int index) {
            return data[4 + index];
        }
    }

    public class Key8255 : i8255 {
        public Key8255() {
            id = Debugger.STATE_KEY8255;
            data = new byte[19];
        }

        public byte F4value {
            get {
                return data[17];
            }
        }

        public byte PCout {
            get {
                return data[18];
            }
        }


    }

    public class GPIO8255 : i8255 {
        public GPIO8255() {
            id = Debugger.STATE_GPIO;
            data = new byte[18];
        }
    }

    public class IMS8255 : i8255 {
        public IMS8255() {
            id = Debugger.STATE_IMS2;
            data = new byte[18];
        }
    }

    public class ROM8255 : i8255 {
        public ROM8255() {
            id = Debugger.STATE_ROMMODUL;
            data = new byte[17 + 32768];
        }

        public int dataLength {
            get {
                return data.Length;
            }
        }
        /// <summary>
        /// The bounds check uses the unmasked index, so with a full block, indexes 0 to 0x7FFF read
        /// the image and 0x8000 upward return 0xFF. With a shorter loaded block, any index past its
        /// end also returns 0xFF.
        /// </summary>
        public byte this[int index] {
            get {
                if (index + 17 >= data.Length) {
                    return 0xFF;
                }
                return data[(index & 0x7fff) + 17];
            }
        }

    }

}
