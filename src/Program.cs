/*
 * Parses the command line into one of three jobs: show a unit, replace one of its weapon blocks,
 * or replace its wreck block. Bad arguments exit with 2 before any file is opened. Otherwise every
 * job loads the unit, weapon and wreck files first. The unit supplies the block names, which are
 * then looked up in the weapon or wreck file. An edit saves only after that lookup finds a block,
 * so a missing block leaves the file as it was and exits with 1.
 */
using System;
using System.IO;

namespace Unit_Modder
{
    /// <summary>
    /// Reads a unit, its weapon file and its wreck file; shows the unit's blocks, or replaces one
    /// weapon block or the wreck block with the text of a file and saves.
    /// </summary>
    class Program
    {
        const string usage = "usage: Unit_Modder <unit.fbi> <weapons.tdf> <wrecks.tdf> [weapon <N> <block.txt> | wreck <block.txt>]";

        public static int Main(string[] args)
        {
            int number = 0;
            bool show = args.Length == 3;
            // The job is chosen by argument count and keyword; a weapon edit also needs a whole N
            // above zero, so "weapon 0" or "weapon x" fall through to the usage message.
            bool editWeapon = args.Length == 6 && args[3] == "weapon" && int.TryParse(args[4], out number) && number > 0;
            bool editWreck = args.Length == 5 && args[3] == "wreck";
            if (!show && !editWeapon && !editWreck)
            {
                Console.Error.WriteLine(usage);
                return 2;
            }

            unit u = new unit(args[0]);
            weaponFile weapons = new weaponFile(args[1]);
            wreckFile wrecks = new wreckFile(args[2]);

            if (editWeapon)
            {
                // N counts from 1 on the command line but getWeaponInfo takes an index from 0, so
                // weapon 1 reads index 0.
                string name = u.getWeaponInfo(number - 1);
                weapon w = weapons.getWeapon(name);
                // Checked before readBlock and setWeapon, so a name absent from the weapon file
                // saves nothing and the block file is never opened.
                if (w == null)
                {
                    Console.Error.WriteLine("Weapon " + number + " (" + name + ") not found in " + args[1] + "; nothing saved");
                    return 1;
                }
                // The block to replace is picked by the unit's name for the weapon, not by any
                // header inside the new block text.
                weapons.setWeapon(readBlock(args[5]), name);
                weapons.saveWeaponFile();
                Console.WriteLine("Saved " + w.getName() + " in " + args[1] + ":");
                Console.WriteLine(w.getDetails());
                return 0;
            }

            if (editWreck)
            {
                string name = u.getWreckInfo();
                wreck w = wrecks.getWreck(name);
                if (w == null)
                {
                    Console.Error.WriteLine("Wreck (" + name + ") not found in " + args[2] + "; nothing saved");
                    return 1;
                }
                wrecks.setWreck(readBlock(args[4]), name);
                wrecks.saveWreckFile();
                Console.WriteLine("Saved " + w.getWreckName() + " in " + args[2] + ":");
                Console.WriteLine(w.getWreckDetails());
                return 0;
            }

            // Show mode prints the unit's text, then its wreck, then each weapon; a name missing
            // from its file prints "not found" instead of ending the listing.
            Console.WriteLine(u.getFbiInfo());
            string wreckName = u.getWreckInfo();
            wreck found = wrecks.getWreck(wreckName);
            Console.WriteLine("Wreck: " + wreckName);
            Console.WriteLine(found == null ? "not found" : found.getWreckDetails());
            // Walks indexes from 0 until getWeaponInfo returns the text "invalid weapon"; each
            // name is fetched twice, once for the test and once in the body.
            for (int i = 0; u.getWeaponInfo(i) != "invalid weapon"; i++)
            {
                string weaponName = u.getWeaponInfo(i);
                weapon w = weapons.getWeapon(weaponName);
                Console.WriteLine("Weapon " + (i + 1) + ": " + weaponName);
                Console.WriteLine(w == null ? "not found" : w.getDetails());
            }
            return 0;
        }

        /// <summary>
        /// Reads the whole text of a block file
        /// </summary>
        static string readBlock(string blockFile)
        {
            // The whole file, line endings included, becomes the block text, with nothing trimmed.
            StreamReader read = new StreamReader(blockFile);
            string block = read.ReadToEnd();
            read.Close();
            return block;
        }
    }
}
