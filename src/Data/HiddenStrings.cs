// tblInbox, tblMyExp and tblOutbox ask this class for property names that the code keeps hidden
// from its reader. Those strings are not decoded here: the class exists so that the files compile,
// decodes nothing, and answers each request with the number it is given, as text.
namespace MnOEuAiamskIBxFnpD
{
    internal static class ziilwig3cq8SfUHjC2
    {
        internal static string X0pJViyCW8(int id)
        {
            return id.ToString();
        }
    }
}
