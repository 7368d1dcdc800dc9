/*
 * Supplies the concrete Bootstrapper that Bootstrapper.CreateInstance builds and sets up.
 */
namespace FoundationLib.Elrinor {
    public interface IBootstrapperFactory
    {
        Bootstrapper Create();
    }
}
