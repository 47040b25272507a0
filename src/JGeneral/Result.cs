namespace JGeneral
{
    /// <summary>
    /// The outcome of an operation that can fail: Success tells whether Value1 holds a value.
    /// </summary>
    public class Result<T>
    {
        public bool Success;
        public T Value1;
    }
}
