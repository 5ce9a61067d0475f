/*
 * Applies application-wide configuration, then runs Form1 until it closes.
 */
namespace DelFast {
    internal static class Program {
        [STAThread]
        static void Main() {
            ApplicationConfiguration.Initialize();
            Application.Run(new Form1());
        }
    }
}
