namespace ScreenFaderComponents.Actions
{
    /// <summary>
    /// Common action interface
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Flag of completing the action
        /// </summary>
        bool Completed { set; get; }

        /// <summary>
        /// Start of the code execution of current action
        /// </summary>
        void Execute();
    }
}
