/*
 * Runs Program.Main end to end on copies of the data files, once for each job and once for each
 * case where nothing may be saved. Each test instance fills its own temporary folder in the
 * constructor, so a save in one test never changes the files another test reads. run builds the
 * three fixed file arguments, appends the job's own, and captures what Main writes to standard
 * output. Expected text is read from the same files through weaponFile and wreckFile, so results
 * are compared against those classes' own block cutting.
 */
using System;
using System.IO;
using Xunit;

namespace Unit_Modder
{
    /// <summary>
    /// One test a job, run through Program.Main on copies of tests/data in a temp folder.
    /// All of them swap Console's output, so they stay in this one class and never run at once.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// A field initializer, so each instance gets a fresh, uniquely named folder; xUnit builds
        /// a new instance for every test.
        /// </summary>
        string dir = Directory.CreateTempSubdirectory().FullName;

        public ProgramTests()
        {
            // Copies each file from the data folder beside the test binaries; no overwrite is
            // needed because the folder was just created empty.
            foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        }

        string path(string name)
        {
            return Path.Combine(dir, name);
        }

        int run(out string output, params string[] extra)
        {
            // Arguments 0 to 2 are the unit, weapon and wreck files; e.g. extra of "weapon", "1",
            // a block path gives six arguments, the count Main needs for a weapon edit.
            string[] args = new string[3 + extra.Length];
            args[0] = path("armtank.fbi");
            args[1] = path("weapons.tdf");
            args[2] = path("wrecks.tdf");
            extra.CopyTo(args, 3);
            StringWriter text = new StringWriter();
            // Only standard output is captured; Main's error messages still go to the real
            // Console.Error.
            TextWriter old = Console.Out;
            Console.SetOut(text);
            try
            {
                return Program.Main(args);
            }
            finally
            {
                // Restored in finally so an exception from Main can't leave later code writing
                // into this StringWriter; output is assigned here so it is set on every path.
                Console.SetOut(old);
                output = text.ToString();
            }
        }

        [Fact]
        public void ShowPrintsTheUnitItsWreckAndItsWeaponsInOrder()
        {
            Assert.Equal(0, run(out string output));
            weaponFile weapons = new weaponFile(path("weapons.tdf"));
            Assert.Contains("UnitName=ARMTANK;", output);
            Assert.Contains(new wreckFile(path("wrecks.tdf")).getWreck("armtank_dead").getWreckDetails(), output);
            int laser = output.IndexOf(weapons.getWeapon("ARM_LASER").getDetails());
            int rocket = output.IndexOf(weapons.getWeapon("ARM_ROCKET").getDetails());
            // The laser's details must appear and the rocket's must come after them, since Main
            // prints weapons in index order.
            Assert.True(laser >= 0 && rocket > laser);
            // Blocks the unit does not name are expected to stay out of the listing.
            Assert.DoesNotContain("[CORE_FLAK]", output);
            Assert.DoesNotContain("[ARMTANK_HEAP]", output);
        }

        [Fact]
        public void WeaponReplacesThatBlockAndKeepsTheOthers()
        {
            // The block has no trailing newline, and the saved block must read back exactly equal,
            // so saving may not add or drop characters around it.
            string block = "[ARM_LASER]\n{\n\tname=Heavy Laser;\n\t[DAMAGE]\n\t{\n\t\tdefault=90;\n\t}\n}";
            File.WriteAllText(path("block.txt"), block);
            // Read before the edit, so the comparison afterwards shows the neighbouring block
            // survived the save unchanged.
            string rocket = new weaponFile(path("weapons.tdf")).getWeapon("ARM_ROCKET").getDetails();
            Assert.Equal(0, run(out _, "weapon", "1", path("block.txt")));
            weaponFile saved = new weaponFile(path("weapons.tdf"));
            Assert.Equal(block, saved.getWeapon("ARM_LASER").getDetails());
            Assert.Equal(rocket, saved.getWeapon("ARM_ROCKET").getDetails());
            Assert.NotNull(saved.getWeapon("CORE_FLAK"));
        }

        [Fact]
        public void WreckReplacesThatBlockAndKeepsTheOthers()
        {
            string block = "[ARMTANK_DEAD]\n{\n\tmetal=99;\n}";
            File.WriteAllText(path("block.txt"), block);
            string heap = new wreckFile(path("wrecks.tdf")).getWreck("armtank_heap").getWreckDetails();
            Assert.Equal(0, run(out _, "wreck", path("block.txt")));
            wreckFile saved = new wreckFile(path("wrecks.tdf"));
            Assert.Equal(block, saved.getWreck("armtank_dead").getWreckDetails());
            Assert.Equal(heap, saved.getWreck("armtank_heap").getWreckDetails());
        }

        [Fact]
        public void WeaponPastTheUnitsWeaponsSavesNothing()
        {
            File.WriteAllText(path("block.txt"), "[X]\n{\n}");
            string before = File.ReadAllText(path("weapons.tdf"));
            // Weapon 3 passes the argument check but is past the unit's weapons, so Main must fail
            // and leave the file's text the same.
            Assert.NotEqual(0, run(out _, "weapon", "3", path("block.txt")));
            Assert.Equal(before, File.ReadAllText(path("weapons.tdf")));
        }

        [Fact]
        public void UnitWithNoCorpseShowsAndSavesNoWreck()
        {
            // Replaces the copied unit with one whose only entry is a weapon, so it names no
            // wreck.
            File.WriteAllText(path("armtank.fbi"), "[UNITINFO]\n{\n\tWeapon1=ARM_LASER;\n}\n");
            File.WriteAllText(path("block.txt"), "[ARMTANK_DEAD]\n{\n}");
            string before = File.ReadAllText(path("wrecks.tdf"));
            Assert.Equal(0, run(out string output));
            Assert.DoesNotContain("[ARMTANK_", output);
            // Show still succeeds without a wreck, but a wreck edit must exit non-zero and leave
            // wrecks.tdf as it was.
            Assert.NotEqual(0, run(out _, "wreck", path("block.txt")));
            Assert.Equal(before, File.ReadAllText(path("wrecks.tdf")));
        }
    }
}
