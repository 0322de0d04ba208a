/*
 * Holds integer codes and an id, then name, senha, sala and two path strings, plus three integer
 * counts (fila, chamando, chamadas), all as plain, settable properties.
 */
namespace Painel_Eletronico.Models;

internal class Painel
{
    public int id { get; set; }
    public int codigoPainel { get; set; }
    public int codigoEmpresa { get; set; }
    public int codigoUnidade { get; set; }
    public string nome { get; set; }
    public string senha { get; set; }
    public string sala { get; set; }
    public string pathUser { get; set; }
    public string pathSala { get; set; }

    public int fila { get; set; }

    public int chamando { get; set; }
    public int chamadas { get; set; }


}
