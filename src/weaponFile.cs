/*
 * Loads a weapon file, splits it into blocks that each begin at a bracketed header line, and lets
 * callers find a block by name, replace its text and write all blocks back. The constructor reads
 * and parses the whole file at once, so the weapon array is complete before any other call.
 * getWeapon and setWeapon match names the same way, so the block one returns is the block the
 * other changes. Saving overwrites the file with only the stored block texts, each trimmed and on
 * its own line, so text outside any block is not kept.
 */
using System;
using System.Collections.Generic;
using System.IO; 

namespace Unit_Modder
{
    class weaponFile
    {
        string fileName;
        string weaponFileDetails;
        string[] weaponFileLines;

        /// <summary>
        /// The array starts empty and grows by one for each block found.
        /// </summary>
        weapon[] weapons = new weapon[0] ;
        int weaponCount = 0;        

        public weaponFile(string file)
        {
            fileName = file;
            initialize();           
        }

        public weapon getWeapon(string name)
        {
            if (name != null)
            {
                for (int i = 0; i < weapons.Length; i++)
                {
                    // Matching is a case-insensitive substring test on the trimmed header,
                    // brackets included, so "gun" matches both "[GUN]" and "[BIGGUN]"; the earlier
                    // block in the file wins.
                    if (weapons[i].getName().ToLower().Contains(name.ToLower()))
                        return weapons[i];
                }
            }
            return null;
        }

        public void saveWeaponFile()
        {
            // With no blocks found there is nothing to write, so the file is left as it is.
            if (weaponCount == 0)
                return;
            StreamWriter write = new StreamWriter(fileName, false);
            foreach (weapon w in weapons)
            {
                write.WriteLine(w.getDetails().Trim()); 
            }
            write.Close();
        }

        public void setWeapon(string details, string name)
        {
            for (int i = 0; i < weapons.Length; i++)
            {
                // Only the first matching block is set, the one getWeapon returns.
                if (weapons[i].getName().ToLower().Contains(name.ToLower()))
                {
                    weapons[i].setDetails(details);
                    return;
                }
            }
        }
        private void initialize()
        {
            weaponFileDetailReader();
            getWeapons(); 
        }

        private void addWeaponToArray(weapon w)
        {
            weaponCount++;   
            //Create weapons 
            if (weapons.Length == 0)
            {
                weapons = new weapon[] { w }; 
            }
            else
            {
                weapon[] tempArray = weapons;
                // Old entries are copied to the front, so blocks stay in file order and Length
                // stays equal to weaponCount.
                weapons = new weapon[weaponCount];
                weapons[weaponCount - 1] = w; 
                tempArray.CopyTo(weapons, 0); 
            }           
        }

        private void weaponFileDetailReader()
        {
            StreamReader read = new StreamReader(fileName);
            weaponFileDetails = read.ReadToEnd();            
            read.Close();
            // Lines split on '\n' can keep a trailing '\r'; getWeapons trims each line before
            // testing it.
            weaponFileLines = weaponFileDetails.Split('\n'); 
        }
        //Method to read all the weapon file in the TA ASSEMBLIES
        //checks the beginning and ends of each weapon and changes the details of every weapon 
        private void getWeapons()
        {
            int endCount = 0; 
            bool weaponCheck = false;
            bool endCheck = false; 
            string wepName = ""; 
            int tempStart = 0;
            int tempStop = 0; 
  
            for (int i = 0; i < weaponFileLines.Length; i++)
            {
                string currLine = weaponFileLines[i].Trim();
                // Headers containing "DAMAGE" (case-sensitive) don't start a new block, so a
                // nested damage section stays inside its weapon.
                if (currLine.Contains("[") && currLine.Contains("]")  && !currLine.Contains("DAMAGE"))
                {
                    weaponCheck = true; 
                    wepName = currLine;
                    tempStart = i; 
                }
                if (currLine.StartsWith("}") && currLine.EndsWith("}"))
                {
                    endCount++;
                      if (endCount == 2)
                      {
                          tempStop = i; 
                           endCheck = true; 
                          endCount = 0; 
                      } 
                }
                if (weaponCheck && endCheck)
                {
                    int length = tempStop + 1 - tempStart; 
                    if (length > 0)
                    {
                        string[] lineArray = new string[length]; 
                        Array.Copy(weaponFileLines, tempStart, lineArray, 0, length);
                        string details = string.Join("\n", lineArray);
                        weapon w = new weapon(wepName.Trim(), details); 
                        addWeaponToArray(w);
                        weaponCheck = false;
                        endCheck = false; 
                    }
                }
            }
        }
    }
}
