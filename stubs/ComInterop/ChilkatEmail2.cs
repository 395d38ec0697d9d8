// Stand-in for the COM interop of ChilkatMail.dll (a commercial mail component). It only lets
// the wizard's registerDll instantiate the class.
namespace CHILKATMAILLib2
{
    public class ChilkatEmail2
    {
    }
}
