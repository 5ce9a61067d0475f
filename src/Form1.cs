/*
 * Collects the folder and file paths the user picks into two sets, then deletes them in bulk after
 * a confirmation and reports the elapsed milliseconds. Each select handler adds to its set and
 * enables the matching delete button. Each confirmed delete empties that set and disables the
 * button again, so picks build up across clicks until a delete runs. A separate handler writes a
 * fixed tree of test files to time deletions against.
 */
using System.Diagnostics;

namespace DelFast {
    public partial class Form1 : Form {
        /// <summary>
        /// The sets drop repeated picks of the same path. The default string comparer is
        /// case-sensitive, so one path picked with different casing is stored twice, and the later
        /// copy is skipped as missing.
        /// </summary>
        private readonly HashSet<string> _selectedFolders = new HashSet<string>();
        private readonly HashSet<string> _selectedFiles = new HashSet<string>();

        public Form1() {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedSingle; // Disable resizing
            // Together with the Count checks in the delete handlers, this keeps a delete from
            // running on an empty set.
            btnDelFolders.Enabled = false;
            btnDeleteAllFiles.Enabled = false;
        }

        private void btnSelectFolderClick(object sender, EventArgs e) {
            using var folderDialog = new FolderBrowserDialog();
            folderDialog.Description = "Select a folder to add to the list";
            if (folderDialog.ShowDialog() == DialogResult.OK) {
                // Adding a folder that is already listed leaves Count unchanged, but the message
                // still appears and the button is still enabled.
                _selectedFolders.Add(folderDialog.SelectedPath);
                MessageBox.Show($"Added folder: {folderDialog.SelectedPath}\nTotal folders: {_selectedFolders.Count}", "Folder Added", MessageBoxButtons.OK, MessageBoxIcon.Information);
                btnDelFolders.Enabled = true;
            }
        }

        private void btnDeleteFolderClick(object sender, EventArgs e) {
            if (_selectedFolders.Count == 0) return;

            if (MessageBox.Show($"Are you sure you want to delete {_selectedFolders.Count} folders?", "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                // Timing starts after the confirmation, so only the deletion loop is measured.
                Stopwatch stopwatch = Stopwatch.StartNew();
                foreach (string folder in _selectedFolders) {
                    if (!Directory.Exists(folder)) continue;
                    // The recursive delete removes the folder and all of its contents. A folder
                    // that is already gone is skipped, including a selected child whose selected
                    // parent was deleted first.
                    Directory.Delete(folder, true);
                }
                stopwatch.Stop();
                MessageBox.Show($"Selected folders deleted successfully!\nTime elapsed: {stopwatch.ElapsedMilliseconds} ms", "Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The set is cleared only once the loop finishes, so a run that stops partway
                // keeps its entries for another try.
                _selectedFolders.Clear();
                btnDelFolders.Enabled = false;
            }
        }

        private void btnSelectFilesClick(object sender, EventArgs e) {
            openFileDialog1.Multiselect = true;
            openFileDialog1.Title = "Select files to delete";
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                foreach (var file in openFileDialog1.FileNames) {
                    _selectedFiles.Add(file);
                }
                // The first figure counts this pick and the second counts distinct paths: picking
                // 3 files that are already listed shows "Added 3" with the total unchanged.
                MessageBox.Show($"Added {openFileDialog1.FileNames.Length} files.\nTotal files: {_selectedFiles.Count}", "Files Added", MessageBoxButtons.OK, MessageBoxIcon.Information);
                btnDeleteAllFiles.Enabled = true;
            }
        }

        private void btnDeleteFilesClick(object sender, EventArgs e) {
            if (_selectedFiles.Count == 0) return;

            if (MessageBox.Show($"Are you sure you want to delete {_selectedFiles.Count} files?", "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                Stopwatch stopwatch = Stopwatch.StartNew();
                foreach (string file in _selectedFiles) {
                    // A file deleted by an earlier try that stopped partway, or by anything else, is
                    // skipped, so a retry can finish and clear the set.
                    if (!File.Exists(file)) continue;
                    // File.Delete refuses read-only files, so the attributes are reset first.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                stopwatch.Stop();
                MessageBox.Show($"Selected files deleted successfully!\nTime elapsed: {stopwatch.ElapsedMilliseconds} ms", "Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _selectedFiles.Clear();
                btnDeleteAllFiles.Enabled = false;
            }
        }

        private void btnGenerateBenchmarkFilesClick(object sender, EventArgs e) {
            try {
                // The folder goes under the process's current working directory, which need not be
                // the folder holding the executable.
                string baseDir = Path.Combine(Directory.GetCurrentDirectory(), "BenchmarkFiles");
                if (Directory.Exists(baseDir)) {
                    // Optionally delete existing
                    if (MessageBox.Show("BenchmarkFiles directory already exists. Delete it and recreate?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                        // Clearing the old tree makes each run start from the same 400 files.
                        // Declining returns without writing anything.
                        Directory.Delete(baseDir, true);
                    } else {
                        return;
                    }
                }

                Directory.CreateDirectory(baseDir);

                // Create 100 x 1MB files in root
                byte[] data = new byte[1024 * 1024]; // 1MB
                // One random buffer of 1,048,576 bytes is filled once and written to every file,
                // so all the files have identical contents.
                Random rnd = new Random();
                rnd.NextBytes(data);
                
                for (int i = 0; i < 100; i++) {
                    File.WriteAllBytes(Path.Combine(baseDir, $"file_{i}.bin"), data);
                }

                // Create 3 subfolders, each with 100 x 1MB files
                string[] subfolders = new[] { "A", "B", "C" };
                // Three subfolders of 100 files plus 100 in the root give the 400 files reported,
                // about 400 MiB in total.
                foreach (var sf in subfolders) {
                   string subPath = Path.Combine(baseDir, sf);
                   Directory.CreateDirectory(subPath);
                   for (int i = 0; i < 100; i++) {
                       File.WriteAllBytes(Path.Combine(subPath, $"file_{i}.bin"), data);
                   }
                }

                MessageBox.Show("Created 400 1MB files in " + baseDir, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } catch (Exception ex) {
                // Any I/O error is shown here instead of leaving the handler. Files already
                // written stay on disk.
                MessageBox.Show("Error creating benchmark files: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
