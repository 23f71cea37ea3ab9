namespace CommonDialogsNs
{
    /// <summary>
    /// Marker for the parameters a common dialog is opened with (CommonDialogController.DialogParameters).
    /// </summary>
    public interface IDialogParameters
    {
    }
}
