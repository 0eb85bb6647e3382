namespace dePMD85 {
    /// <summary>
    /// Full 64 KiB image. Reads and writes wrap with &amp; 0xFFFF. Any write marks the whole block
    /// for sending on the next run or step.
    /// </summary>
    public class RAM : DbgMessage {
        public RAM() : base() {
            id = Debugger.STATE_MEMORY;
            data = new byte[65536];
        }

        public byte this[int i] {
            get {
                return data[i & 0xffff];
            }
            set {
                changed = true;
                data[i & 0xffff] = value;
            }
        }
    }
}
