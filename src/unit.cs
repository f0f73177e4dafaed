using System;
using System.IO;

namespace Unit_Modder
{
    /// <summary>
    /// Reads a unit definition file once, at construction, and keeps the wreck name and the weapon
    /// values found in it.
    /// </summary>
    class unit
    {
        string fileName; 
        string fbiInfo;
        string wreckInfo;

        string[] fbiLines;
        string[] weaponInfo;
               
        /// <summary>
        /// Constructor makes a read of the point given
        /// </summary>
        public unit(string unitLocation)
        {
            fileName = unitLocation;   
            initializeRead(); 
        }

        //Getters
        public string getFbiInfo()
        {
            return fbiInfo; 
        }

        public string getWreckInfo()
        {   
            // This condition is true for any string, so a null wreck name is returned as null
            // rather than as an empty string.
            if(wreckInfo != null || wreckInfo != "")
                return wreckInfo;
            return ""; 
        }

        public string getWeaponInfo(int i)
        {  
            // A negative index is not caught here and throws; only indexes past the end give the
            // "invalid weapon" text.
            if(i < weaponInfo.Length)
                return weaponInfo[i];
            else
                return "invalid weapon"; 
        }
        /// <summary>
        /// A conviniance method to read all the information in the FBI file
        /// </summary>
        private void initializeRead()
        {
            readInfo(); 
        }

        /// <summary>
        /// Method to read just the FBI FILE
        /// </summary>
        private void readInfo()
        {
            // Order matters: the wreck and weapon reads scan fbiLines, which only readFbiInfo
            // fills.
            readFbiInfo();
            readWreckInfo();
            readWeaponInfo(); 
        }

        /// <summary>
        /// Reads the text of the FBI file into a private string 
        /// </summary>
        private void readFbiInfo()
        {
            StreamReader read = new System.IO.StreamReader(fileName);
            fbiInfo = read.ReadToEnd();
            read.Close();
            // Splitting on '\n' alone leaves a trailing '\r' on each line of a CRLF file; the
            // later Trim calls remove it.
            fbiLines = fbiInfo.Split('\n');
        }

        /// <summary>
        /// reads the name of the wreck the unit will have after death
        /// </summary>
        private void readWreckInfo()
        {
            string tempString;
            string[] lineArr;
            
            
          foreach(string currLine in this.fbiLines)
          {
              tempString = currLine.Trim().ToLower();

              // Every matching line overwrites the value, so the last corpse line wins; if none
              // match, wreckInfo stays null.
              if (tempString.StartsWith("corpse"))
              {
                  // The value is the text between the first '=' and the next '=' or ';', and it is
                  // lowercased. For "Corpse=ArmDead;" it is "armdead". A line without '=' or ';'
                  // throws on lineArr[1].
                  lineArr = tempString.Split(new char[]{'=',';'});
                  wreckInfo = lineArr[1];
              }

          }
        }

        /// <summary>
        /// Reads all the associated weapons to the file
        /// </summary>
        private void readWeaponInfo()
        {
            int count = 0;
            string tempString;
            foreach (string currLine in this.fbiLines)
            {
                tempString = currLine.Trim().ToLower();

                // Both passes test the lowercased line, so "Weapon1=..." is read like "weapon1=...".
                if (tempString.StartsWith("weapon"))
                {
                    count++;
                }

            }

            weaponInfo = new string[count];
                   
            int j = 0;           
            foreach (string currLine in this.fbiLines)
            {
                tempString = currLine.Trim();

                if (tempString.ToLower().StartsWith("weapon"))
                {
                    string[] lineArr = tempString.Split(new char[] { '=', ';' });
                    // The value is not trimmed, so "weapon1 = LASER;" stores " LASER".
                    weaponInfo[j] = lineArr[1];
                    j++;
                }

            }
        }
    }
}
