/*
 * Shows modal Windows Forms message boxes with one OK button: Info uses the information icon and
 * title 提示, Error the error icon and title 错误.
 */
using System.Windows.Forms;

namespace Avatar
{
    /// <summary>
    /// 消息框
    /// </summary>
    public class MB
    {
        public static void Info(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Error(string msg)
        {
            MessageBox.Show(msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
