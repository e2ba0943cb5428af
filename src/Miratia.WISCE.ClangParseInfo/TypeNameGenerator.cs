/*
 * Builds C-style names for Clang types by replacing canonical spellings with recorded overrides
 * and prefixing the names of enclosing structs. The two registration methods take typedef and
 * field cursors and store a name for each embedded struct in a shared dictionary. Name generation
 * reads that dictionary, so registration must happen first. Types declared in the target types
 * header, directly or through a chain of typedefs, keep their own spelling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClangSharp;
using Type = ClangSharp.Type;

namespace Miratia.WISCE.ClangParseInfo
{
    public class TypeNameGenerator
    {
        /// <summary>
        /// Keyed by struct declaration cursor. Typedef registrations store the typedef name, and
        /// field registrations store the field name with a leading dot. A later registration for
        /// the same struct replaces an earlier one.
        /// </summary>
        private readonly Dictionary<Cursor, string> typeNameOverrides = new Dictionary<Cursor, string>();

        public TypeNameGenerator(string targetTypesHeaderFilename)
        {
            TargetTypesHeaderFilename = targetTypesHeaderFilename;
        }

        private string TargetTypesHeaderFilename { get; set; }

        /// <summary>
        /// True when the struct's next sibling is a typedef or field declaration whose first child
        /// is that same struct, as in typedef struct {...} T; or struct {...} f; inside a struct.
        /// </summary>
        public static bool StructIsEmbeddedInTypedefOrFieldDeclaration(Cursor structCursorToTest, Cursor parentCursor)
        {
            bool match = false;

            IList<Cursor> children = parentCursor.Children;
            int elementAfter = children.IndexOf(structCursorToTest) + 1;
            if (elementAfter < children.Count)
            {
                Cursor cursorAfter = children[elementAfter];
                if (cursorAfter.Kind == CursorKind.TypedefDecl || cursorAfter.Kind == CursorKind.FieldDecl)
                {
                    // Typedef declaration or field declaration
                    if ((cursorAfter.Children.Any()) && (cursorAfter.Children[0].Equals(structCursorToTest)))
                    {
                        // Struct is in typedef declaration or field declaration
                        match = true;
                    }
                }
            }

            return match;
        }

        public void IfTypedefHasEmbeddedStructSaveTypedefNameForStruct(Cursor typedefCursor)
        {
            Cursor structCursor = GetEmbeddedStructIfPresent(typedefCursor);

            if (structCursor != null)
            {
                this.typeNameOverrides[structCursor] = typedefCursor.Spelling;
            }
        }

        private static Cursor GetEmbeddedStructIfPresent(Cursor cursor)
        {
            Cursor structCursor = null;

            if (cursor.Children.Any())
            {
                Cursor childCursor = cursor.Children[0];
                if (childCursor.Kind == CursorKind.StructDecl)
                {
                    structCursor = childCursor;
                }
            }

            return structCursor;
        }

        public void IfFieldHasEmbeddedAnonymousStructSaveFieldNameForStruct(Cursor fieldCursor)
        {
            Cursor structCursor = GetEmbeddedStructIfPresent(fieldCursor);

            // Only unnamed structs get a field-based name. The leading dot lets qualification join
            // it to its parent without "::".
            if ((structCursor != null) && (String.IsNullOrEmpty(structCursor.Spelling)))
            {
                this.typeNameOverrides[structCursor] = "." + fieldCursor.Spelling;
            }
        }

        public string GetFullyQualifiedCanonicalTypeName(Type type)
        {
            string fqCanonical = GetCanonicalTypeName(type);

            Cursor parentCursor = type.Canonical.Declaration.SemanticParent;
            while (parentCursor.Kind == CursorKind.StructDecl)
            {
                // Walks outward through enclosing structs: an anonymous struct in field b of
                // struct S becomes "S.b", while a named struct Inner inside Outer becomes
                // "Outer::Inner".
                fqCanonical = GetCanonicalTypeName(parentCursor.Type) + (fqCanonical.StartsWith(".") ? String.Empty : "::") + fqCanonical;
                parentCursor = parentCursor.SemanticParent;
            }

            return fqCanonical;
        }

        private string GetCanonicalTypeName(Type type)
        {
            string canonical = GetNameIfPrimitiveTargetType(type);
            // An empty result means the type does not resolve to the target types header, so the
            // canonical spelling or an override is used instead.
            if (String.IsNullOrEmpty(canonical))
            {
                canonical = type.Canonical.Spelling;
                string overriddenTypeName;
                if (typeNameOverrides.TryGetValue(type.Canonical.Declaration, out overriddenTypeName))
                {
                    canonical = overriddenTypeName;
                }
            }
            return canonical;
        }

        private string GetNameIfPrimitiveTargetType(Type type)
        {
            string spelling = String.Empty;
            // Follows typedef underlying types recursively until one is declared in the target
            // header, and returns empty if the chain ends elsewhere.
            if (type.Declaration.Location.File.Name == TargetTypesHeaderFilename)
            {
                spelling = type.Spelling;
            }
            else if (!String.IsNullOrEmpty(type.Declaration.TypedefDeclUnderlyingType.Spelling))
            {
                spelling = GetNameIfPrimitiveTargetType(type.Declaration.TypedefDeclUnderlyingType);
            }
            return spelling;
        }
    }
}
