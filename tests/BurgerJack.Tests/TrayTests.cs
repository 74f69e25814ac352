/*
 * Checks Tray's limits and its order matching: a tray takes up to three distinct items, and it
 * matches an order holding the same items in any sequence.
 */
using Xunit;

namespace BurgerJack.Tests
{
    public class TrayTests
    {
        [Fact]
        public void TrayHoldsUpToThreeDifferentItems()
        {
            Tray tray = new Tray();
            tray.AddItem(FoodItem.Coffee);
            // The second Coffee is ignored as a duplicate and IceCream as a fourth item, so slots
            // 0 to 2 hold Coffee, Hashbrown and SausageWithEgg.
            tray.AddItem(FoodItem.Coffee);
            tray.AddItem(FoodItem.Hashbrown);
            tray.AddItem(FoodItem.SausageWithEgg);
            tray.AddItem(FoodItem.IceCream);

            Assert.Equal(FoodItem.SausageWithEgg, tray.GetItem(2));
            // An empty slot yields null.
            Assert.Null(tray.GetItem(3));
            Assert.False(tray.ContainsItem(FoodItem.IceCream));

            tray.RemoveItem(FoodItem.Hashbrown);
            // Removing the middle item shifts the sausage down to slot 1.
            Assert.Equal(FoodItem.SausageWithEgg, tray.GetItem(1));
        }

        [Fact]
        public void TrayMatchesAnOrderWithTheSameItemsInAnyOrder()
        {
            Tray tray = new Tray();
            tray.AddItem(FoodItem.Coffee);
            tray.AddItem(FoodItem.Hashbrown);

            Assert.True(tray.IsMatch(new[] { FoodItem.Hashbrown, FoodItem.Coffee }));
            // A subset of the tray, or an order with a different item, does not match.
            Assert.False(tray.IsMatch(new[] { FoodItem.Coffee }));
            Assert.False(tray.IsMatch(new[] { FoodItem.Coffee, FoodItem.IceCream }));

            tray.ClearFoodItems();
            // After clearing, the empty tray matches an empty order.
            Assert.True(tray.IsMatch(new FoodItem[0]));
        }
    }
}
