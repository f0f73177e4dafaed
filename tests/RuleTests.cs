/*
 * Pins down the parsing rules the jobs depend on by using weaponFile, wreckFile and unit directly,
 * without Main. Tests that write use their own temporary folder; the rest only read the data
 * folder beside the test binaries.
 */
using System;
using System.IO;
using Xunit;

namespace Unit_Modder
{
    /// <summary>
    /// The rules the jobs rest on: how blocks are cut, how they are found, how a unit's names are read.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Points at the shared data folder that ProgramTests also copies, so anything read through
        /// this must never be saved.
        /// </summary>
        static string data(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "data", name);
        }

        [Fact]
        public void WeaponBlockRunsToItsSecondClosingLineKeepingItsDamageBlock()
        {
            string laser = new weaponFile(data("weapons.tdf")).getWeapon("ARM_LASER").getDetails();
            Assert.StartsWith("[ARM_LASER]", laser);
            Assert.Contains("[DAMAGE]", laser);
            // Ending in an indented brace and then a plain one shows the cut ran past the inner
            // DAMAGE block's close to the weapon's own.
            Assert.EndsWith("\t}\n}", laser);
            Assert.DoesNotContain("[ARM_ROCKET]", laser);
        }

        [Fact]
        public void WreckBlockEndsAtItsFirstClosingLine()
        {
            string dead = new wreckFile(data("wrecks.tdf")).getWreck("armtank_dead").getWreckDetails();
            // Exact text from header to the first closing line, with no trailing newline.
            Assert.Equal("[ARMTANK_DEAD]\n{\n\tdescription=Tank Wreckage;\n\tmetal=60;\n}", dead);
        }

        [Fact]
        public void LookupsIgnoreCaseAndMatchWithinTheHeader()
        {
            // A search word only has to appear inside the header, in any case; "laser" finds
            // [ARM_LASER], and a word matching no header gives null.
            Assert.Equal("[ARM_LASER]", new weaponFile(data("weapons.tdf")).getWeapon("laser").getName());
            Assert.Equal("[ARMTANK_HEAP]", new wreckFile(data("wrecks.tdf")).getWreck("Heap").getWreckName());
            Assert.Null(new weaponFile(data("weapons.tdf")).getWeapon("plasma"));
        }

        [Fact]
        public void SavingAFileWithNoBlocksLeavesItsText()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "none.tdf");
            string text = "[ARM_LASER]\n{\n\tname=Laser;\n}\n";
            File.WriteAllText(file, text);
            // Loading and saving with no edit must give back the same text, whether the file holds
            // one block or none.
            new weaponFile(file).saveWeaponFile();
            Assert.Equal(text, File.ReadAllText(file));
            File.WriteAllText(file, "no blocks\n");
            new wreckFile(file).saveWreckFile();
            Assert.Equal("no blocks\n", File.ReadAllText(file));
        }

        [Fact]
        public void UnitReadsWeaponNamesWhateverTheKeysCase()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "u.fbi");
            File.WriteAllText(file, "[UNITINFO]\n{\n\tWeapon1=A;\n\tweapon2=B;\n}\n");
            unit u = new unit(file);
            Assert.Equal("A", u.getWeaponInfo(0));
            Assert.Equal("B", u.getWeaponInfo(1));
            // Past the last weapon key the answer is the text "invalid weapon", the value Main's
            // show loop stops on.
            Assert.Equal("invalid weapon", u.getWeaponInfo(2));
        }
    }
}
