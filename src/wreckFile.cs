using System;
using System.Collections.Generic;
using System.IO;

namespace Unit_Modder
{
    /// <summary>
    /// Splits a wreck file into blocks, each running from a bracketed header line to the next line
    /// that starts and ends with '}'.
    /// </summary>
    class wreckFile
    {  
        string fileName;
        string wreckFileDetails;
        string[] wreckFileLines;

        /// <summary>
        /// The array starts empty and grows by one for each block found.
        /// </summary>
        wreck[] wrecks = new wreck[0];
        int wreckCount = 0; 


        public wreckFile(string file)
        {
            fileName = file;
            initialise();           
        }
        /// <summary>
        /// Given the wreck name , return the entire wreck 
        /// Get the names from unit.getWreckInfo()
        /// </summary>        
        public wreck getWreck(string name)
        {
            if (name != null)
            {
                for (int i = 0; i < wrecks.Length; i++)
                {
                    // This is a case-insensitive substring match on the header, brackets included,
                    // so the first block whose name contains the search text is returned.
                    if (wrecks[i].getWreckName().ToLower().Contains(name.ToLower()))
                        return wrecks[i];
                }
            }
            return null;
        }
        public void saveWreckFile()
        {
            // With no blocks found there is nothing to write, so the file is left as it is.
            if (wreckCount == 0)
                return;
            StreamWriter write = new StreamWriter(fileName, false);
            foreach (wreck w in wrecks)
            {
                // Each block is trimmed and written on its own line, so text outside the blocks is
                // not written back.
                write.WriteLine(w.getWreckDetails().Trim()); 
            }
            write.Close();
        }

        public void setWreck(string details, string name)
        {
            for (int i = 0; i < wrecks.Length; i++)
            {
                // Only the first matching block is set, the one getWreck returns.
                if (wrecks[i].getWreckName().ToLower().Contains(name.ToLower()))
                {
                    wrecks[i].setWreckDetails(details);
                    return;
                }
            }         
        }

        private void initialise()
        {
            readWreckFile();
            getWrecks(); 
        }

        private void readWreckFile()
        {
            StreamReader read = new StreamReader(fileName);
            wreckFileDetails = read.ReadToEnd();
            read.Close();
            wreckFileLines = wreckFileDetails.Split('\n'); 
        }

        private void addWreckToArray(wreck w)
        {
            wreckCount++;
            //Create Wrecks 
            if (wrecks.Length == 0)
            {
                wrecks = new wreck[] { w }; 
            }
            else
            {
                // This grows the array by one on each add and copies the old entries ahead of the
                // new one, so file order is kept; n blocks cost n copies.
                wreck[] tempArray = wrecks;
                wrecks = new wreck[wreckCount];
                wrecks[wreckCount - 1] = w; 
                tempArray.CopyTo(wrecks, 0); 
            }           
        }

        //same structure as weapon 
        /// <summary>
        /// Loops through the entire array by taking the names, start -- stop 
        /// and taking the substring of that range 
        /// </summary> 
        private void getWrecks()
        {
            bool wreckCheck = false;
            bool endCheck = false; 
            string wreckName = "";
            int tempStart = 0;
            int tempStop = 0; 
  
            for (int i = 0; i < wreckFileLines.Length; i++)
            {
                string currLine = wreckFileLines[i].Trim();
                // A later header before any closing brace restarts the block, so the earlier
                // header is dropped.
                if (currLine.Contains("[") && currLine.Contains("]"))
                {
                    wreckCheck = true; 
                    wreckName = currLine;
                    tempStart = i; 
                }
                // A single closing line ends the block, so a wreck block with nested braces is cut
                // at its first inner close.
                if (currLine.StartsWith("}") && currLine.EndsWith("}"))
                {
                    tempStop = i; 
                    endCheck = true; 
                }
                if (wreckCheck && endCheck)
                {
                    int length = tempStop + 1 - tempStart; 
                    // A close seen before the current header gives a length of zero or less;
                    // endCheck stays set, so the next header's block ends at that same old line
                    // and is skipped too.
                    if (length > 0)
                    {
                        string[] lineArray = new string[length]; 
                        Array.Copy(wreckFileLines, tempStart, lineArray, 0, length);
                        string details = string.Join("\n", lineArray);
                        wreck w = new wreck(wreckName.Trim(), details); 
                        addWreckToArray(w);
                        wreckCheck = false;
                        endCheck = false; 
                    }
                }
            }
        }
    }
}
