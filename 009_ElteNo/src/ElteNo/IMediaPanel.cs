/*
 * Contract for a panel that can be shown, hidden and loaded from a file path.
 */
namespace ElteNo
{
    public interface IMediaPanel
    {
        void ShowPanel();
        void HidePanel();
        bool Navigate(string file);
        string GetError();
    }
}
