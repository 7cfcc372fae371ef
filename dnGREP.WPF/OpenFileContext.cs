/*
 * Pairs an editor name with any command parameter as one immutable value-equal record.
 */
namespace dnGREP.WPF
{
    public record OpenFileContext(string EditorName, object CommandParameter);
}
