/*
 * Delegate type for handlers receiving two floats, x then y, returning nothing.
 */
namespace MTBTest {
  public delegate void JoystickMovedDelegate(float x, float y);
}
