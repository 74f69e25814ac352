/*
 * Lists the food and drink items the game handles.
 */
namespace BurgerJack
{
    public enum FoodItem
    {
        Coffee,
        Coke,
        Fries,
        Hamburger,
        Hashbrown,
        IceCream,
        SausageWithEgg
    }
}
