/*
 * Base for every state block: an id, a byte array and a changed flag. The helpers read and write
 * little-endian values at byte offsets and set changed. loadFrom replaces the array with a payload
 * from Debugger.loadData and clears changed. sendTo writes the id, a 4-byte length and the data
 * only while changed is set, and does not clear the flag itself.
 */
namespace dePMD85
{
    public class DbgMessage
    {
        protected int id;
        protected byte[] data;
        protected bool changed;

        protected byte getByte(int index) {
            return data[index];
        }

        protected int getWord(int index) {
            return data[index] + (data[index + 1] << 8);
        }

        /// <summary>
        /// A top byte of 0x80 or more makes the result negative; Options.cycles casts it back to
        /// uint.
        /// </summary>
        protected int getInt(int index) {
            return data[index] + (data[index + 1] << 8) + (data[index + 2] << 16)+ (data[index+ 3] << 24);
        }



        protected void setByte(int index, byte value) {
            data[index] = value;
            changed = true;
        }

        /// <summary>
        /// Only the low 16 bits are kept: 0x1234 stores 0x34 and then 0x12.
        /// </summary>
        protected void setWord(int index, int value) {

            data[index] = (byte)(value & 0xFF);
            data[index + 1] = (byte)((value >> 8) & 0xFF);
            changed =  true;
        }

        protected void setInt(int index, int value) {
            data[index] = (byte)(value & 0xFF);
            data[index + 1] = (byte)((value >> 8) & 0xFF);
            data[index + 2] = (byte)((value >> 16) & 0xFF);
            data[index + 3] = (byte)((value >> 24) & 0xFF);
            changed = true;
        }

        public void loadFrom(int idinfo, System.IO.Stream s) {
            id = idinfo;
            // The array is replaced, so its length becomes whatever the emulator sent.
            data = Debugger.loadData(s);
            changed = false;
        }

        public void sendTo(System.IO.Stream s) {
            if (!changed) {
                return;
            }

            int length = data.Length;

            byte[] head = new byte[] { (byte)id, (byte)(length & 0xFF), (byte)((length >> 8) & 0xFF), (byte)((length >> 16) & 0xFF), (byte)((length >> 24) & 0xFF) };

            s.Write(head, 0, 5);
            s.Write(data, 0, length);
        }
    }
}
