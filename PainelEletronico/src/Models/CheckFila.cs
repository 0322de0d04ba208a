/*
 * Carries a type and a message as a pair of plain, settable string properties.
 */
namespace Painel_Eletronico.Models
{
    public class CheckFila
    {
        public string type { get; set; }
        public string message { get; set; }

    }
}
