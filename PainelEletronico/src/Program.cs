/*
 * Runs the panel form as main window, on an STA thread.
 */
namespace Painel_Eletronico
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new PainelEletronico());
        }
    }
}
