namespace MivaDor.Extensions.Types {
    /// <summary>
    /// What a path points to, as <see cref="Ext.GetPathTargetType"/> tells it.
    /// </summary>
    public enum PathTargetType {
        Unknown,
        File,
        Directory
    } // END enum
} // END namespace
