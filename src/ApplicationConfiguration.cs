namespace DelFast {
    /// <summary>
    /// The start-up settings that a Windows Forms program applies before its first window.
    /// </summary>
    internal static class ApplicationConfiguration {
        public static void Initialize() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
