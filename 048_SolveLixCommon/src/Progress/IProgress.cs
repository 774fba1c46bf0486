namespace SolveLix.Common.Progress
{
    /// <summary>
    /// Progress of a long running job: Start, any number of Updates, then Finish.
    /// </summary>
    public interface IProgress
    {
        /// <summary>
        /// A null maximum means the total is unknown.
        /// </summary>
        void Start(int? maximum);

        void Update(int value);

        void Update(string information);

        void Finish();
    }
}
