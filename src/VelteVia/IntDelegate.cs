/*
 * Listener that receives one number: a car ID, a flash-sale index or a bonus day.
 */
namespace VelteVia
{
    public delegate void IntDelegate(int value);
}
