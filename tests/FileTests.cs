/*
 * Checks Ext's path checks, folder creation and copying, opening files for writing, file hashing
 * and resource reading against the real file system. xUnit builds a new instance for each test, so
 * every test gets its own folder. The constructor creates that folder and Dispose deletes it along
 * with everything the test left in it.
 */
namespace MivaDor.Extensions.Tests {
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using MivaDor.Extensions.Types;
    using Xunit;

    /// <summary>
    /// Tests of paths, files, hashes and resources in <see cref="Ext"/>, each in a fresh temporary folder.
    /// </summary>
    public class FileTests : IDisposable {
        /// <summary>
        /// GetRandomFileName only makes up a name and creates nothing, so the constructor has to
        /// create the folder before any test writes into it.
        /// </summary>
        private readonly String dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public FileTests() {
            Directory.CreateDirectory(dir);
        }

        public void Dispose() {
            // The delete is recursive because tests leave files and subfolders behind, and a plain
            // delete throws on a folder that is not empty.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ChecksAndClassifiesPaths() {
            var file = Path.Combine(dir, "a.txt");
            // Going by these cases, the second flag needs the parent folder to exist and the third
            // needs the file itself. So the same path fails the existence check until the file is
            // written.
            Assert.True(Ext.IsValidFilePath(file, true));
            Assert.False(Ext.IsValidFilePath(file, true, true));
            File.WriteAllText(file, "a");
            Assert.True(Ext.IsValidFilePath(file, true, true));
            Assert.True(Ext.IsValidFilePath(Path.Combine(dir, "no", "a.txt")));
            Assert.False(Ext.IsValidFilePath(Path.Combine(dir, "no", "a.txt"), true));
            Assert.False(Ext.IsValidFilePath("a.txt"));
            Assert.False(Ext.IsValidFilePath(dir + Path.DirectorySeparatorChar));

            Assert.True(Ext.IsValidDirectoryPath(dir, true));
            Assert.False(Ext.IsValidDirectoryPath(Path.Combine(dir, "sub"), true));
            Assert.True(Ext.IsValidDirectoryPath(Path.GetPathRoot(dir), true));
            Assert.True(Ext.IsValidDirectoryPath(Path.Combine(dir, "no", "sub")));
            Assert.False(Ext.IsValidDirectoryPath(Path.Combine(dir, "no", "sub"), true));
            Assert.False(Ext.IsValidDirectoryPath("sub"));

            // With the flag, the answer comes from the disk, so a missing path is Unknown. Without
            // it, only the text decides: a trailing separator means Directory, any other non-empty
            // path means File, and an empty string means Unknown.
            Assert.Equal(PathTargetType.File, Ext.GetPathTargetType(file, true));
            Assert.Equal(PathTargetType.Directory, Ext.GetPathTargetType(dir, true));
            Assert.Equal(PathTargetType.Unknown, Ext.GetPathTargetType(Path.Combine(dir, "no"), true));
            Assert.Equal(PathTargetType.File, Ext.GetPathTargetType(Path.Combine(dir, "no")));
            Assert.Equal(PathTargetType.Directory, Ext.GetPathTargetType(dir + Path.DirectorySeparatorChar));
            Assert.Equal(PathTargetType.Unknown, Ext.GetPathTargetType(""));

            // Drops the root, so /tmp/x/a.txt becomes tmp/x/a.txt. The lookup must find the full
            // path again, and must return nothing for a name that matches no file.
            var relative = file.Substring(Path.GetPathRoot(file).Length);
            Assert.Contains(file, Ext.GetPossibleAbsolutePaths(relative));
            Assert.Empty(Ext.GetPossibleAbsolutePaths(relative + ".no"));
        }

        [Fact]
        public void MakesDirectoriesCopiesAndOpensForWrite() {
            var made = Path.Combine(dir, "a", "b");
            // Given a file path, the folders above it, a and b, are expected to exist afterwards.
            Ext.MakeDirectoryAtPath(Path.Combine(made, "file.txt"));
            Assert.True(Directory.Exists(made));

            var source = Path.Combine(dir, "source");
            var target = Path.Combine(dir, "target");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "x.txt"), "x");
            File.WriteAllText(Path.Combine(source, "sub", "x.txt"), "y");
            Ext.CopyDirectory(source, target);
            Assert.Equal("x", File.ReadAllText(Path.Combine(target, "x.txt")));
            Assert.Equal("y", File.ReadAllText(Path.Combine(target, "sub", "x.txt")));
            // With the flag false, copying again onto files that the first copy created throws.
            Assert.Throws<IOException>(() => Ext.CopyDirectory(source, target, false));

            var path = Path.Combine(dir, "w.txt");
            // The default mode gives a readable stream. Append gives a write-only stream that is
            // already after the two existing bytes, so the file ends up as abc.
            using(var stream = Ext.TryOpenForWrite(path)) {
                Assert.True(stream.CanRead);
                stream.Write(new byte[] { (byte) 'a', (byte) 'b' }, 0, 2);
            }

            using(var stream = Ext.TryOpenForWrite(path, FileMode.Append)) {
                Assert.False(stream.CanRead);
                Assert.Equal(2, stream.Position);
                stream.WriteByte((byte) 'c');
            }

            Assert.Equal("abc", File.ReadAllText(path));
            // A missing directory is thrown at once instead of being retried forever.
            var error = Assert.Throws<AggregateException>(() => Task.Run(() => Ext.TryOpenForWrite(Path.Combine(dir, "no", "w.txt"))).Wait(5000));
            // Task.Wait wraps the failure in an AggregateException. If the call never returned,
            // Wait would give false after five seconds and the Throws assertion would fail.
            Assert.IsType<DirectoryNotFoundException>(error.InnerException);
        }

        [Fact]
        public void HashesFiles() {
            var file = Path.Combine(dir, "abc.txt");
            File.WriteAllBytes(file, Encoding.ASCII.GetBytes("abc"));
            // Upper-case hex, the same value StringTests expects from hashing the string abc. The
            // comparison ignores both case and the surrounding spaces.
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", Ext.GetFileHash(file));
            Assert.True(Ext.CompareFileHash(file, " a9993e364706816aba3e25717850c26c9cd0d89d "));
            Assert.False(Ext.CompareFileHash(file, "DA39A3EE5E6B4B0D3255BFEF95601890AFD80709"));
        }

        [Fact]
        public void ReadsTheCallersResources() {
            const String text = "Text of a resource: grüße.";
            // The name is looked up in the calling assembly, here the test assembly, so Ext's own
            // assembly does not have it. The umlauts check that the text is decoded intact.
            Assert.Equal(text, Ext.GetResourceString("Sample.txt"));
            using(var reader = new StreamReader(Ext.GetResourceStream("Sample.txt"))) {
                Assert.Equal(text, reader.ReadToEnd());
            }

            Assert.NotNull(Ext.GetResourceStream("Sample.txt", GetType().Assembly));
            Assert.Null(Ext.GetResourceStream("Missing.txt"));
            Assert.Null(Ext.GetResourceStream("Sample.txt", typeof(Ext).Assembly));

            var file = Path.Combine(dir, "sample.txt");
            Ext.ExtractResource("Sample.txt", file);
            Assert.Equal(text, File.ReadAllText(file));
            // Extracting onto a file that already exists throws instead of overwriting it.
            Assert.Throws<IOException>(() => Ext.ExtractResource("Sample.txt", file));
        }
    } // END class
} // END namespace
