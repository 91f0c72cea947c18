namespace MivaDor.Extensions.Types {
    /// <summary>
    /// Two neighbouring values of a sequence, in their order, as <see cref="Ext.GetPairs{T}"/> yields them.
    /// </summary>
    /// <typeparam name="T">
    /// The type of both values.
    /// </typeparam>
    public class Pair<T> {
        public Pair(T first, T second) {
            First = first;
            Second = second;
        }

        public T First { get; }

        public T Second { get; }
    } // END class
} // END namespace
