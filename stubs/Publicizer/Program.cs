// Stand-in for a publicizer package, none being served here: `Publicizer <in> <out>` writes a copy
// of an assembly with every type, field and method public, only to be compiled against.
using Mono.Cecil;

namespace Publicizer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var module = ModuleDefinition.ReadModule(args[0]);
            foreach (var type in module.GetTypes())
            {
                type.IsPublic = !type.IsNested;
                type.IsNestedPublic = type.IsNested;
                foreach (var field in type.Fields)
                {
                    field.IsPublic = true;
                }

                foreach (var method in type.Methods)
                {
                    method.IsPublic = true;
                }
            }

            // Cecil will not write ReadyToRun code, and the copy needs only metadata.
            module.Attributes |= ModuleAttributes.ILOnly;
            module.Write(args[1]);
        }
    }
}
