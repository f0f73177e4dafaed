/*
 * Holds one weapon block's name and full text; weaponFile creates these while parsing and writes
 * back the details, which setDetails can replace.
 */
namespace Unit_Modder
{
    class weapon
    {
        string weaponName;
        string weaponDetails;

        public weapon(string name, string details)
        {
            weaponName = name;
            weaponDetails = details; 
        }

        public string getName()
        {
            return weaponName; 
        }

        public string getDetails()
        {   
            return weaponDetails; 
        }

        public void setDetails(string details)
        {
            weaponDetails = details; 
        }
    }
}
