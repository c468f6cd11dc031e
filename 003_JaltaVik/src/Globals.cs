/*
 * Holds one UI object for the whole application. It is created on the first read of UI and
 * returned unchanged on every later read, so all bindings share it.
 */
namespace JaltaVik
{
    /// <summary>
    /// Defines globals values available to UI information and binding visibility
    /// </summary>
    static class Globals
    {
        #region UI
        static UI ui;

        /// <summary>
        /// Get accessor for UI as a singleton
        /// </summary>
        public static UI UI
        {
            get
            {
                if (ui == null)
                {
                    ui = new UI();
                }

                return ui;
            }
        }
        #endregion
    }
}
