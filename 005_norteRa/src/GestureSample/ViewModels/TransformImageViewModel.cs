namespace GestureSample.ViewModels
{
    /// <summary>
    /// Binding context of the full-screen chat picture page; the picture itself is set by the
    /// page, so the model holds no state yet.
    /// </summary>
    public class TransformImageViewModel : ObservableObject
    {
    }
}
