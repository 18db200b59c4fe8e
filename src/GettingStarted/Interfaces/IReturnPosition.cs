using RalteTra.Forms;

namespace RalteTra.GettingStarted.Interfaces
{
    /// <summary>
    /// A window that tells tutorials where on the screen it is, so the next tutorial step can be
    /// placed next to it.
    /// </summary>
    public interface IReturnPosition
    {
        Position GetPosition();
    }
}
