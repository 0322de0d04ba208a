/*
 * Declares a class in the Socket namespace that has no members or behavior.
 */
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace Painel_Eletronico.Socket
{
    class Notification 
    {

    }

}
