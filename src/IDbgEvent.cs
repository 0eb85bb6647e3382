namespace dePMD85
{
    /// <summary>
    /// Receives the emulator's state changes. The pipe thread calls OnDebugRun and OnDebugPause,
    /// and a thread-pool thread calls OnDebugExit, so none of them runs on the UI thread.
    /// </summary>
    public interface IDbgEvent
    {
        void OnDebugRun();
        void OnDebugPause();
        void OnDebugExit();
    }
}
