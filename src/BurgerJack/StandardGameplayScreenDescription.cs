/*
 * Script entry holding one standard gameplay level's settings as public fields, which
 * XmlSerializer fills from the script XML.
 */
namespace BurgerJack
{
    public class StandardGameplayScreenDescription : BaseScreenDescription
    {
        public string LevelName;
        public int Customers;
        public int AngryCustomers;
        public float CustomerSpeed;
        public float MinCustomerSpawnSeconds;
        public float MaxCustomerSpawnSeconds;
        public int MinOrderSize;
        public int MaxOrderSize;

        public TimeOfDay TimeOfDay;
        public int CountersOpen;
        /// <summary>
        /// One wet flag per counter, numbered 1 to 4.
        /// </summary>
        public bool Counter1Wet;
        public bool Counter2Wet;
        public bool Counter3Wet;
        public bool Counter4Wet;
        public int FoodStationsOpen;
    }
}
