/*
 * Drives Form1 on an STA thread. Each test builds files or folders under a fresh temporary folder,
 * clicks a form button through Click, and answers the modal dialogs that follow with actions built
 * by Press, PickFolder and PickFiles. Click depends on a WinForms timer whose ticks keep firing
 * inside each dialog's modal loop, so it can hand every newly shown dialog to the next answer and
 * collect message texts. The tests then check those texts, the delete buttons' Enabled state and
 * what is left on disk. Generate changes the process-wide current directory for one click and
 * restores it afterwards.
 */
using System.Reflection;
using NUnit.Framework;

namespace DelFast.Tests {
    /// <summary>
    /// Presses Form1's buttons and answers the dialogs they open through the dialogs' own buttons
    /// and fields. Every path used lies under a temporary folder that the test makes.
    /// </summary>
    [Apartment(ApartmentState.STA)]
    public class Form1Tests {
        private string _temp;
        private Form1 _form;

        /// <summary>
        /// Runs once per fixture, so the form starts with the same rendering settings the program
        /// applies.
        /// </summary>
        [OneTimeSetUp]
        public void StartLikeProgram() => ApplicationConfiguration.Initialize();

        [SetUp]
        public void OpenWindow() {
            // A random name gives each test its own folder, which TearDown deletes recursively
            // along with anything the test left behind.
            _temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            _form = new Form1();
            _form.Show();
        }

        [TearDown]
        public void CloseWindow() {
            // The form is disposed before the folder is deleted.
            _form.Dispose();
            Directory.Delete(_temp, true);
        }

        private Button Button(string name) => (Button)_form.Controls[name];

        private string NewFolder(string name) {
            string path = Directory.CreateDirectory(Path.Combine(_temp, name)).FullName;
            File.WriteAllText(Path.Combine(path, "content.txt"), "content");
            return path;
        }

        private string NewFile(string name) {
            string path = Path.Combine(_temp, name);
            File.WriteAllText(path, name);
            return path;
        }

        /// <summary>
        /// Clicks the button and hands each dialog it opens, in order, to the next answer; returns
        /// the text of every message box shown. A dialog beyond the answers, or one that its answer
        /// failed on or left open, is cancelled, so a broken job fails instead of waiting.
        /// </summary>
        private static List<string> Click(Button button, params Action<Form>[] answers) {
            // Holds message texts in the order the dialogs appeared.
            var texts = new List<string>();
            // Holds every dialog already handed to an answer. Its count also serves as the index
            // of the next answer.
            var seen = new HashSet<Form>();
            Exception failure = null;
            // Ticks run on the UI thread during the nested modal loops that PerformClick enters.
            // The using block stops them once Click returns.
            using var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) => {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList()) {
                    // Skips the main form, hidden forms and dialogs that already have a result and
                    // are closing.
                    if (dialog is Form1 || !dialog.Visible || dialog.DialogResult != DialogResult.None) continue;
                    // A dialog that is still open on a later tick was left open by its answer, so
                    // it is cancelled instead of being answered twice.
                    if (!seen.Add(dialog)) {
                        dialog.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    // A dialog counts as a message box when it has an instance field named
                    // msgbox_text. Other dialogs yield null and add no text.
                    var message = (string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog);
                    if (message != null) texts.Add(message);
                    try {
                        // For example, with two answers a third dialog makes the count 3, which
                        // exceeds 2 and throws. The catch then cancels that dialog.
                        if (seen.Count > answers.Length) throw new InvalidOperationException($"Unexpected dialog: {message ?? dialog.Text}");
                        // Add has already raised the count, so the first dialog (count 1) gets
                        // answers[0].
                        answers[seen.Count - 1](dialog);
                    } catch (Exception ex) {
                        // Only the first failure is kept. The dialog is cancelled so the button's
                        // handler can return.
                        failure ??= ex;
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
            button.PerformClick();
            // Rethrown on the test thread after the click's handler has finished.
            if (failure != null) throw failure;
            // Catches answers that were never used because fewer dialogs appeared than expected.
            Assert.That(seen.Count, Is.EqualTo(answers.Length), "dialogs shown");
            return texts;
        }

        /// <summary>
        /// First throws when the dialog has no button with that label, and Click turns that into a
        /// test failure.
        /// </summary>
        private static Action<Form> Press(string label) =>
            dialog => dialog.Controls.OfType<Button>().First(b => b.Text == label).PerformClick();

        /// <summary>Walks the folder dialog's tree from its root through My Computer down to the folder, then OK.</summary>
        private static Action<Form> PickFolder(string path) => dialog => {
            var tree = dialog.Controls.OfType<TreeView>().Single();
            TreeNode node = tree.Nodes[0];
            // Stops as soon as the current node's Tag equals the target path, which may already be
            // the root.
            while ((string)node.Tag != path) {
                node.Expand();
                // Picks the first child that is My Computer, the target, or an ancestor. For
                // example, a tag of /tmp/ becomes the prefix /tmp/, which matches /tmp/x/picked,
                // and a tag of / matches any absolute path. If no child matches, the answer
                // throws.
                node = node.Nodes.Cast<TreeNode>().First(n => (string)n.Tag is string tag
                    && (tag == "MyComputer://" || tag == path || path.StartsWith(tag.TrimEnd('/') + "/")));
            }
            tree.SelectedNode = node;
            Press("OK")(dialog);
        };

        /// <summary>Types the folder into "File name:" and opens it, then types the quoted names.</summary>
        private static Action<Form> PickFiles(params string[] paths) => dialog => {
            // Matching the exact type rules out ComboBox subclasses. Of the plain ones, the first
            // with DropDown style is used as "File name:".
            var fileName = dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            fileName.Text = Path.GetDirectoryName(paths[0]);
            Press("Open")(dialog);
            // Names are quoted and joined by spaces, so a.txt and b.txt become "a.txt" "b.txt".
            fileName.Text = string.Join(" ", paths.Select(p => $"\"{Path.GetFileName(p)}\""));
            Press("Open")(dialog);
        };

        /// <summary>
        /// Picks the folder, then presses OK on the message box that reports the addition.
        /// </summary>
        private List<string> SelectFolder(string path) => Click(Button("btnSelectFolders"), PickFolder(path), Press("OK"));

        [Test]
        public void StartShowsTitledWindowWithIconAndDeleteButtonsDisabled() {
            Assert.That(_form.Text, Is.EqualTo("DelFast"));
            Assert.That(_form.Icon, Is.Not.Null);
            Assert.That(Button("btnDelFolders").Enabled, Is.False);
            Assert.That(Button("btnDeleteAllFiles").Enabled, Is.False);
        }

        [Test]
        public void SelectFoldersAddsEachFolderOnce() {
            string folder = NewFolder("picked");

            var texts = SelectFolder(folder);
            Assert.That(texts.Single(), Is.EqualTo($"Added folder: {folder}\nTotal folders: 1"));
            Assert.That(Button("btnDelFolders").Enabled, Is.True);

            // Picking the same folder again still leaves a total of 1.
            texts = SelectFolder(folder);
            Assert.That(texts.Single(), Does.EndWith("Total folders: 1"));
        }

        [Test]
        public void DeleteFoldersYesDeletesEverySelectedFolder() {
            string first = NewFolder("first"), second = NewFolder("second");
            SelectFolder(first);
            SelectFolder(second);

            // Yes confirms the deletion. OK dismisses the result message that follows.
            var texts = Click(Button("btnDelFolders"), Press("Yes"), Press("OK"));

            Assert.That(texts[0], Is.EqualTo("Are you sure you want to delete 2 folders?"));
            Assert.That(texts[1], Does.StartWith("Selected folders deleted successfully!"));
            Assert.That(Directory.Exists(first) || Directory.Exists(second), Is.False);
            Assert.That(Button("btnDelFolders").Enabled, Is.False);
        }

        [Test]
        public void DeleteFoldersSkipsSelectedFolderGoneWithItsParent() {
            // The child lies inside the parent, so deleting the parent also removes the child's
            // selected path before its own turn.
            string parent = NewFolder("parent"), child = NewFolder(Path.Combine("parent", "child"));
            SelectFolder(parent);
            SelectFolder(child);

            var texts = Click(Button("btnDelFolders"), Press("Yes"), Press("OK"));

            Assert.That(texts[1], Does.StartWith("Selected folders deleted successfully!"));
            Assert.That(Directory.Exists(parent), Is.False);
        }

        [Test]
        public void DeleteFoldersNoKeepsFoldersAndButton() {
            string folder = NewFolder("kept");
            SelectFolder(folder);

            Click(Button("btnDelFolders"), Press("No"));

            Assert.That(File.Exists(Path.Combine(folder, "content.txt")), Is.True);
            Assert.That(Button("btnDelFolders").Enabled, Is.True);
        }

        [Test]
        public void SelectFilesAddsEveryPickedFile() {
            string a = NewFile("a.txt"), b = NewFile("b.txt");

            var texts = Click(Button("btnFileSelection"), PickFiles(a, b), Press("OK"));

            Assert.That(texts.Single(), Is.EqualTo("Added 2 files.\nTotal files: 2"));
            Assert.That(Button("btnDeleteAllFiles").Enabled, Is.True);
        }

        [Test]
        public void DeleteFilesYesDeletesEverySelectedFileReadOnlyToo() {
            string plain = NewFile("plain.txt"), readOnly = NewFile("readonly.txt");
            // The read-only attribute has to be handled for the delete to succeed.
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            Click(Button("btnFileSelection"), PickFiles(plain, readOnly), Press("OK"));

            var texts = Click(Button("btnDeleteAllFiles"), Press("Yes"), Press("OK"));

            Assert.That(texts[1], Does.StartWith("Selected files deleted successfully!"));
            Assert.That(File.Exists(plain) || File.Exists(readOnly), Is.False);
            Assert.That(Button("btnDeleteAllFiles").Enabled, Is.False);
        }

        [Test]
        public void DeleteFilesSkipsSelectedFileAlreadyGone() {
            string gone = NewFile("gone.txt"), other = NewFile("other.txt");
            Click(Button("btnFileSelection"), PickFiles(gone, other), Press("OK"));
            // Removed after selection, so the delete run finds one entry already missing.
            File.Delete(gone);

            var texts = Click(Button("btnDeleteAllFiles"), Press("Yes"), Press("OK"));

            Assert.That(texts[1], Does.StartWith("Selected files deleted successfully!"));
            Assert.That(File.Exists(other), Is.False);
            Assert.That(Button("btnDeleteAllFiles").Enabled, Is.False);
        }

        private List<string> Generate(params Action<Form>[] answers) {
            // The benchmark files are expected under the current directory, so the click runs with
            // the temporary folder as current.
            string before = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(_temp);
            try {
                return Click(Button("btnGenBenchmarkFiles"), answers);
            } finally {
                // Restored even on failure, because the current directory is shared by the whole
                // process.
                Directory.SetCurrentDirectory(before);
            }
        }

        private static void AssertBenchmarkFiles(string baseDir) {
            foreach (string dir in new[] { baseDir, "A", "B", "C" }.Select(d => Path.Combine(baseDir, d))) {
                // GetFiles lists only files, so the A, B and C subfolders do not count toward
                // baseDir's 100.
                var sizes = Directory.GetFiles(dir).Select(f => new FileInfo(f).Length);
                // Requires exactly 100 files of 1048576 bytes in each of four folders, 400 in all.
                Assert.That(sizes, Is.EqualTo(Enumerable.Repeat(1048576L, 100)), dir);
            }
        }

        [Test]
        public void GenerateBenchmarkFilesCreates400Files() {
            string baseDir = Path.Combine(_temp, "BenchmarkFiles");

            var texts = Generate(Press("OK"));

            Assert.That(texts.Single(), Is.EqualTo("Created 400 1MB files in " + baseDir));
            AssertBenchmarkFiles(baseDir);
        }

        [Test]
        public void GenerateBenchmarkFilesOverExistingFolderAsksFirst() {
            // A pre-existing BenchmarkFiles folder holding a marker file makes the button ask
            // before it writes.
            string baseDir = NewFolder("BenchmarkFiles"), marker = Path.Combine(baseDir, "content.txt");

            // Answering No must leave the folder with only the marker.
            Generate(Press("No"));
            Assert.That(Directory.GetFileSystemEntries(baseDir), Is.EqualTo(new[] { marker }));

            // Yes replaces the contents. The marker is gone and the full set of 400 files exists.
            Generate(Press("Yes"), Press("OK"));
            Assert.That(File.Exists(marker), Is.False);
            AssertBenchmarkFiles(baseDir);
        }
    }
}
