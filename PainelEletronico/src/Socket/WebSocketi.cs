/*
 * Declares a class in the Socket namespace that has no members or behavior.
 */
using WebSocketSharp;

namespace Painel_Eletronico.Socket
{
    class WebSocketi
    {
    }
}
