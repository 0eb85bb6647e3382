namespace dePMD85
{
    /// <summary>
    /// 16 KiB image. Reads and writes are masked to 0x3FFF, so 0x8000 maps to index 0. Writes do
    /// not set changed, so they are never sent.
    /// </summary>
    public class Monitor : DbgMessage
    {
        public Monitor() : base() {
            id = Debugger.STATE_MONITOR;
            data = new byte[16384];
        }


        public byte this[int i] {
            get {
                return data[i & 0x3fff];
            }
            set {
                data[i & 0x3fff] = value;
            }
        }
    }
}
