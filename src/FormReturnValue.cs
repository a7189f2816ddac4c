namespace Norrivex
{
    /// <summary>
    /// Lets a dialog hand a result back to its caller: the caller keeps the instance and reads
    /// value after the dialog has closed.
    /// </summary>
    public class FormReturnValue
    {
        public bool value;
    }
}
