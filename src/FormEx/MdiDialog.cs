/*
 * Base for dialogs: a BackgroundForm whose Owner is set to the passed form.
 */
namespace Veltetec.oComponent.FormEx
{
    /// <summary>
    /// 对话框的基类，由指定的BackgroundForm拥有
    /// </summary>
    public class MdiDialog : BackgroundForm
    {
        public MdiDialog(BackgroundForm ownerForm)
        {
            this.Owner = ownerForm;
        }
    }
}
