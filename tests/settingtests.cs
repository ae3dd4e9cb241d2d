/*
 * Checks readini and writeini against an xtocsv.ini in a private folder, comparing the eleven
 * fields as one fixed-order array. xUnit builds a new instance per test, so the constructor and
 * Dispose give each test an empty folder and restore the old directory afterwards.
 */
using System;
using Xunit;

namespace x2cfe
{
    /// <summary>
    /// readini and writeini use the current directory, so each test runs in a fresh temporary one.
    /// </summary>
    public class settingtests : IDisposable
    {
        string previous;
        string folder;
        public settingtests()
        {
            previous = System.IO.Directory.GetCurrentDirectory();
            folder = System.IO.Directory.CreateTempSubdirectory().FullName;
            System.IO.Directory.SetCurrentDirectory(folder);
        }
        /// <summary>
        /// The old directory is restored first, so the temporary folder is no longer current when
        /// it is deleted with its contents.
        /// </summary>
        public void Dispose()
        {
            System.IO.Directory.SetCurrentDirectory(previous);
            System.IO.Directory.Delete(folder, true);
        }
        /// <summary>
        /// The relative name resolves against the temporary folder set in the constructor.
        /// </summary>
        static setting read(string text)
        {
            System.IO.File.WriteAllText("xtocsv.ini", text);
            setting set = new setting();
            set.readini();
            return set;
        }
        /// <summary>
        /// Assert.Equal compares the boxed elements with Equals, so expected arrays must match the
        /// types: a boxed 2 differs from (byte)2.
        /// </summary>
        static object[] fields(setting set)
        {
            return new object[] { set.pos_x, set.pos_y, set.fileform, set.obnorm, set.obemi, set.grouping, set.trac, set.trar, set.trag, set.trab, set.noftm };
        }
        [Fact]
        public void load()
        {
            setting set = read("[xtocsvfe]\nPOS_X=120\nPOS_Y=-40\nFORMAT=2\nOB_NORM=1\nOB_EMI=1\nGROUP=1\nTRA_C=0\nTRA_R=10\nTRA_G=20\nTRA_B=255\nN_FTM=1\n");
            Assert.Equal(new object[] { 120, -40, (byte)2, true, true, (byte)1, false, (byte)10, (byte)20, (byte)255, true }, fields(set));
        }
        [Fact]
        public void save()
        {
            setting set = new setting();
            set.pos_x = 300;
            set.pos_y = 200;
            set.fileform = 1;
            set.obnorm = set.obemi = set.noftm = true;
            set.grouping = 2;
            set.trac = false;
            set.trar = 1;
            set.trag = 128;
            set.trab = 255;
            set.writeini();
            Assert.Equal("[xtocsvfe]", System.IO.File.ReadAllLines("xtocsv.ini")[0]);
            setting back = new setting();
            back.readini();
            Assert.Equal(fields(set), fields(back));
        }
        [Fact]
        public void refusedfiles()
        {
            object[] defaults = fields(new setting());
            setting set = new setting();
            // With no file present, the fields stay at their defaults.
            set.readini();
            Assert.Equal(defaults, fields(set));
            // A different section header makes the whole file be ignored.
            Assert.Equal(defaults, fields(read("[xtocsv]\nPOS_X=5\n")));
            // The header and the key line take 19 bytes; a line of x fills the rest.
            string head = "[xtocsvfe]\nPOS_X=5\n";
            // Adding 1006 x characters gives 1025 bytes, one more than the next line allows, so
            // nothing is read.
            Assert.Equal(defaults, fields(read(head + new string('x', 1025 - head.Length))));
            Assert.Equal(5, read(head + new string('x', 1024 - head.Length)).pos_x);
        }
        [Fact]
        public void skippedlines()
        {
            // An empty key, an empty value, non-numeric text, 2147483648 (one past int.MaxValue)
            // and an unknown key are each skipped, while spaces around the equals sign still let
            // FORMAT be read.
            setting set = read("[xtocsvfe]\n=5\nPOS_X=\nPOS_X = abc\nPOS_Y = 2147483648\nCOLOR = 3\nFORMAT = 1\n");
            Assert.Equal(-1, set.pos_x);
            Assert.Equal(-1, set.pos_y);
            Assert.Equal(1, set.fileform);
        }
        [Fact]
        public void keptandclamped()
        {
            System.IO.File.WriteAllText("xtocsv.ini", "[xtocsvfe]\nFORMAT=3\nGROUP=0\nOB_NORM=0\nOB_EMI=2\nN_FTM=0\nTRA_C=1\nTRA_R=0\nTRA_G=-1\nTRA_B=256\n");
            setting set = new setting();
            set.fileform = 1;
            set.grouping = 2;
            set.obnorm = set.obemi = set.noftm = true;
            set.trac = false;
            set.trar = set.trag = set.trab = 9;
            // The preset values show which file values have no effect: only TRA_B changes, with
            // 256 clamped to 255, and every other line leaves its field as set.
            set.readini();
            Assert.Equal(new object[] { -1, -1, (byte)1, true, true, (byte)2, false, (byte)9, (byte)9, (byte)255, true }, fields(set));
        }
        [Fact]
        public void failedsave()
        {
            System.IO.Directory.CreateDirectory("xtocsv.ini");
            new setting().writeini();
            // The test passes only if writeini returns without throwing when a directory holds the
            // name.
            Assert.True(System.IO.Directory.Exists("xtocsv.ini"));
        }
    }
}
