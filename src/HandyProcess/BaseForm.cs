using DSkin.Forms;

namespace HandyProcess
{
    /// <summary>The skinned form that the program's windows derive from.</summary>
    public class BaseForm : DSkinForm
    {
    }
}
