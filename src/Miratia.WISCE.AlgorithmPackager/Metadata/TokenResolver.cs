using System;

namespace Metadata
{
    internal class TokenResolver
    {
        internal static ModuleHandle CurrentModule;

        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return TokenResolver.CurrentModule.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        internal static RuntimeFieldHandle GetFieldHandle(int token)
        {
            return TokenResolver.CurrentModule.GetRuntimeFieldHandleFromMetadataToken(token);
        }

        public TokenResolver()
        {
            Startup.Bootstrap.Initialize();
        }

        /// <summary>
        /// Verify runs first, so no handle resolves before the integrity check.
        /// </summary>
        static TokenResolver()
        {
            Integrity.IntegrityGuard.Verify();
            Startup.Bootstrap.Initialize();
            // Tokens given to GetTypeHandle and GetFieldHandle must belong to module zero of this
            // assembly.
            TokenResolver.CurrentModule = typeof(TokenResolver).Assembly.GetModules()[0].ModuleHandle;
        }
    }
}
