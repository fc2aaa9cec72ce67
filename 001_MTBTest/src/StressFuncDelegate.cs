/*
 * Delegate type for callbacks that take no arguments and return nothing.
 */
namespace MTBTest
{
    public delegate void StressFuncDelegate();
}
