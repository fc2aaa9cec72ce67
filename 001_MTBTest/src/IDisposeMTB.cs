/*
 * Declares a single contract method, DisposeMTB, taking nothing and returning nothing.
 */
namespace MTBTest
{
    public interface IDisposeMTB
    {
        void DisposeMTB();
    }
}
