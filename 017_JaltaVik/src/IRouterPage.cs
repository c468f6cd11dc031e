/*
 * One router page: it names its source URL, resets to defaults, and parses page text, collecting
 * errors.
 */
using System.Collections.Generic;

namespace JaltaVik
{
    public interface IRouterPage
    {
        bool RequirePreparationPage { get; }

        void SetDefault();

        string Description { get; }
        string SourceUrl { get; }

        bool Parse(string page, out List<string> errors);
    }
}
