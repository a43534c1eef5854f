/*
 * One sort criterion: a direction, a property name and an ignore-case flag, all fixed at
 * construction because the setters are private.
 */
namespace Zalrevik.Data {
    public class Order {
        private Direction _direction;
        private string _property;
        private bool _ignoreCase;

        /// <summary>
        /// ignoreCase defaults to false; Sort.By creates its orders without setting it.
        /// </summary>
        public Order(Direction direction, string property, bool ignoreCase = false) {
            this.direction = direction;
            this.property = property;
            this.ignoreCase = ignoreCase;
        }

        public Direction direction {
            get => _direction;
            private set => _direction = value;
        }

        public string property {
            get => _property;
            private set => _property = value;
        }

        public bool ignoreCase {
            get => _ignoreCase;
            private set => _ignoreCase = value;
        }
    }
}
