namespace ScreenFaderComponents.Actions
{
    /// <summary>
    /// Common action interface with parameters entrance
    /// </summary>
    public interface IParametrizedAction
    {
        /// <summary>
        /// Flag of completing the action
        /// </summary>
        bool Completed { set; get; }

        /// <summary>
        /// Start of the code execution of current action
        /// </summary>
        /// <param name="args">Parameters list</param>
        void Execute(params object[] args);
    }
}
