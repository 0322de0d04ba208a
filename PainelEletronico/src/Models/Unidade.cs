/*
 * Holds an integer ID plus name, enterprise, address and phone strings as settable properties.
 */
namespace Painel_Eletronico.Models;

internal class Unidade
{
    public int ID { get; set; }
    public string Nome { get; set; }
    public string Enterprise { get; set; }
    public string Endereco { get; set; }
    public string Telefone { get; set; }
}
