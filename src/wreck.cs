/*
 * Holds one wreck block's name and full text, which wreckFile builds while parsing and writes back
 * on save after setWreckDetails replaces it.
 */
namespace Unit_Modder
{
    class wreck
    {
        string wreckName; 
        string wreckDetails;

        public wreck(string name, string details)
        {
            wreckName = name;
            wreckDetails = details; 
        }

        public string getWreckName()
        {
            return wreckName; 
        }

        public string getWreckDetails()
        {
            return wreckDetails; 
        }
        public void setWreckDetails(string details)
        {
            wreckDetails = details; 
        }
    }
}
