/*
 * Sort direction, plus an ordered list of sort criteria that can be enumerated. The By factories
 * return the shared UNSORTED instance for an empty list, and IsSorted is true exactly when at
 * least one order exists.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik.Data {
    public enum Direction
    {
        ASC,
        DESC
    }

    public class Sort : IEnumerable<Order>
    {
        /// <summary>
        /// Shared instance with no orders, returned by Unsorted and by By for an empty list.
        /// </summary>
        private static readonly Sort UNSORTED = new Sort(new List<Order>(0));
    
        private readonly IList<Order> orders;

        public static Sort Unsorted() {
            return UNSORTED;
        }

        public static Sort By(Direction direction, params string[] properties) {
            Assert.NotNull(direction, "Direction must not be null!");
            Assert.NotNull(properties, "Properties must not be null!");
            Assert.IsTrue(properties.Length != 0, "At least one property must be given!");

            // Example: By(ASC, "name", "id") gives two ascending orders, with name compared first.
            return By(CollectionUtils.Collect<string, Order>(properties, property => new Order(direction, property)));
        }

        public static Sort By(IList<Order> orders) {
            Assert.NotNull(orders, "Orders must not be null!");
            return orders.Count == 0 ? UNSORTED : new Sort(orders);
        }

        protected Sort(IList<Order> orders) {
            // Keeps the given list reference, so later changes to that list also change this Sort.
            this.orders = orders;
        }

        public IEnumerator<Order> GetEnumerator() {
            return orders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        
        public bool IsSorted() {
            return orders.Count != 0;
        }

        public bool IsUnsorted() {
            return !IsSorted();
        }
    }
}
