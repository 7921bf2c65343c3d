/*
 * Declares four read-only text values and seven parameterless actions; AboutViewModel shows the
 * text and wires each action to a button that plays a click first.
 */
namespace CelebGame.Core.Services
{
    public interface IAppInfo
    {
        string AppTitle { get; }
        string Version { get; }
        string CopyrightYear { get; }
        string Publisher { get; }

        void MoreApps();
        void EmailUs();
        void RateThisGame();
        void Facebook();
        void Twitter();
        void Website();
        void ChangeLog();
    }
}
