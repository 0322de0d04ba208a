/*
 * Groups four strings (senha, nome, tempo and status) as settable properties with no logic.
 */
namespace Painel_Eletronico.Models;

internal class Item
{
    public string senha { get; set; }
    public string nome { get; set; }
    public string tempo { get; set; }
    public string status { get; set; }



}
