/*
 * Concrete environment with no additions of its own. Env builds this type and fills its sources.
 */
namespace Zalrevik {
    public class StandardEnvironment : AbstractEnvironment {

    }
}
