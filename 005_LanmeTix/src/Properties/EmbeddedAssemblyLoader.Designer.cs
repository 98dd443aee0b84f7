namespace LanmeTix.Properties {
    using System;
    
    
    internal class EmbeddedAssemblyLoader {
        
        private static readonly System.Reflection.Assembly resourceAssembly;
        
        static EmbeddedAssemblyLoader() {
            System.AppDomain.CurrentDomain.ResourceResolve += new System.ResolveEventHandler(OnResourceResolve);
            System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(OnAssemblyResolve);
            System.Reflection.Assembly c = System.Reflection.Assembly.GetExecutingAssembly();
            string a = GetResourceName(c);
            resourceAssembly = System.Reflection.Assembly.Load(a);
        }
        
        public EmbeddedAssemblyLoader() {
        }
        
        internal static void Initialize() {
        }
        
        private static System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs args) {
            System.Reflection.Assembly c = System.Reflection.Assembly.GetExecutingAssembly();
            string a = GetResourceName(c);
            if (args.Name.StartsWith(a)) {
                System.IO.Stream s = c.GetManifestResourceStream(a);
                byte[] assemblyBytes = c925aa970e56970f2fd0ff9648df12817.c7badcc6123ca0ff432f1fafa19ad1c70(((long)(97)), s);
                return System.Reflection.Assembly.Load(assemblyBytes);
            }
            return null;
        }
        
        private static string GetResourceName(System.Reflection.Assembly ass) {
            string name = ass.FullName;
            int separatorIndex = name.IndexOf(',');
            if ((separatorIndex >= 0)) {
                name = name.Substring(0, separatorIndex);
            }
            return (name + "&");
        }
        
        private static System.Reflection.Assembly OnResourceResolve(object sender, System.ResolveEventArgs args) {
            if ((EmbeddedAssemblyLoader.resourceAssembly != null)) {
                foreach (string r in EmbeddedAssemblyLoader.resourceAssembly.GetManifestResourceNames()) {
                    if ((r == args.Name)) {
                        return EmbeddedAssemblyLoader.resourceAssembly;
                    }
                }
                return null;
            }
            return EmbeddedAssemblyLoader.resourceAssembly;
        }
    }
}
