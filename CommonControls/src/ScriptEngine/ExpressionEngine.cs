/*
 * Compiles a code snippet into a generated class with CodeDom, caches the compiled assembly by the
 * snippet text, and runs it through reflection to get a string. Evaluate is the entry point. On a
 * cache miss it calls CreateCode, which builds CommonControlsGenerated.ExpressionClass with an
 * Evaluate method whose body is the snippet, references the host's loaded assemblies, and compiles
 * with the C# or VB provider. The CreateField and CreateProperty helpers build the members of the
 * generated class. Subscribers to the static CodeOutputEvent receive the generated source before
 * it is compiled.
 */
using System;
using System.Collections;
using System.Reflection;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.IO;
using Microsoft.CSharp;
using Microsoft.VisualBasic;

namespace CommonControls.ScriptEngine
{
    public class ExpressionEngine
    {
        /// <summary>
        /// Receives the raw snippet and the full source text generated around it.
        /// </summary>
        public delegate void CodeOutputHandler(string Snippet, string Code);
        /// <summary>
        /// Static, so there is one subscriber list for the whole application domain; CreateCode
        /// raises it just before compiling.
        /// </summary>
        public static event CodeOutputHandler CodeOutputEvent;

        public static string Evaluate(string code, object item, CodeLanguage language)
        {
            Assembly assembly;
            // The key is the snippet text alone, with neither language nor item in it, so text
            // compiled once under one language is reused for later calls that name the other.
            string assemblykey = code;

            if (AssemblyCache.ContainsKey(assemblykey))
                assembly = AssemblyCache.GetAssembly(assemblykey);
            else
            {
                assembly = CreateCode(code, item, language);
                AssemblyCache.Add(assembly, assemblykey);
            }
            // This name must match the namespace and class name set up in CreateCode; a fresh
            // instance is created on every call because the generated Evaluate is an instance
            // method.
            Type t = assembly.GetType("CommonControlsGenerated.ExpressionClass");
            object o = Activator.CreateInstance(t);
            MethodInfo m = t.GetMethod("Evaluate");
            // The item is passed as the single argument and bound by reflection to the generated
            // method's string parameter; the returned string is passed through ToString.
            return m.Invoke(o, new object[] { item }).ToString();
        }
        #region CreateCode Methods
        private static Assembly CreateCode(string snippet, object item, CodeLanguage language)
        {
            Assembly MyCode = null;
            CodeTypeDeclaration MyClass = new CodeTypeDeclaration("ExpressionClass");
            MyClass.IsClass = true;

            CodeMemberMethod MyMethod = new CodeMemberMethod();
            // Used as the getter body of the generated static property; the code generator adds
            // the statement terminator.
            string getCode = "return parameterField";

            MyMethod.ReturnType = new CodeTypeReference(typeof(string));
            MyMethod.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "Parameter"));

            MyMethod.Name = "Evaluate";
            MyClass.Members.Add(MyMethod);
            MyMethod.Attributes = MemberAttributes.Public;

            // The snippet becomes the whole method body, so it must contain its own return of a
            // string, e.g. "return Parameter.ToUpper()" is emitted by the C# generator as "return
            // Parameter.ToUpper();".
            MyMethod.Statements.Add(new CodeSnippetExpression(snippet));
            MyClass.Members.Add(CreateField("parameterField", typeof(string), MemberAttributes.Private | MemberAttributes.Static));
            // The static Parameter property reads parameterField, and its setter body is the empty
            // snippet, so assigning to it does nothing.
            MyClass.Members.Add(CreateProperty("Parameter", typeof(string), getCode, "", MemberAttributes.Public | MemberAttributes.Static));


            CodeNamespace ns = new CodeNamespace("CommonControlsGenerated");
            ns.Imports.Add(new CodeNamespaceImport("System"));
            ns.Imports.Add(new CodeNamespaceImport("System.Data"));
            ns.Imports.Add(new CodeNamespaceImport("System.Xml"));
            ns.Imports.Add(new CodeNamespaceImport("System.Collections"));
            ns.Imports.Add(new CodeNamespaceImport("System.Collections.Generic"));
            ns.Imports.Add(new CodeNamespaceImport("System.Text"));

            ns.Types.Add(MyClass);

            CodeCompileUnit cu = new CodeCompileUnit();
            cu.Namespaces.Add(ns);

            CompilerParameters p = new CompilerParameters();
            // With false, the compiler writes the assembly to a file and loads it from there.
            p.GenerateInMemory = false;
            ArrayList al = new ArrayList();
            al.Add(Assembly.GetExecutingAssembly().Location);
            // Referencing every loaded assembly lets the snippet use any type the host has loaded;
            // Location throws for dynamic assemblies, and the empty catch skips those.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    al.Add(a.Location);
                }
                catch { }
            }

            foreach (string s in al)
                try
                {
                    p.ReferencedAssemblies.Add(s);
                }
                catch { }
            // Added explicitly so the System.Xml import in the generated namespace resolves even
            // when that assembly is not loaded yet.
            p.ReferencedAssemblies.Add("System.Xml.dll");

            CodeDomProvider ccp = null;
            // Any other enum value leaves ccp null, which leads to the "Unsupported Language"
            // exception below.
            switch (language)
            {
                case CodeLanguage.VBNet:
                    ccp = new Microsoft.VisualBasic.VBCodeProvider();
                    break;
                case CodeLanguage.CSharp:
                    ccp = new CSharpCodeProvider();
                    break;

            }

            if (ccp != null)
            {
                // Source is generated for the event only when someone is subscribed and the
                // language is the enum's zero value.
                if (CodeOutputEvent != null && language == default(CodeLanguage))
                {
                    CodeGeneratorOptions options = new CodeGeneratorOptions();
                    options.BlankLinesBetweenMembers = false;
                    options.IndentString = "\t";

                    StringWriter sw = new StringWriter();
                    try
                    {
                        ccp.GenerateCodeFromCompileUnit(cu, sw, options);
                        sw.Flush();
                    }
                    finally
                    {
                        // The writer's buffer stays readable after Close, which the event call
                        // below relies on.
                        sw.Close();
                    }

                    CodeOutputEvent(snippet, sw.GetStringBuilder().ToString());
                }


                CompilerResults res = ccp.CompileAssemblyFromDom(p, new CodeCompileUnit[] { cu });
                if (res.Errors.Count > 0)
                {
                    string CompileError = string.Empty;
                    foreach (CompilerError ce in res.Errors)
                    {
                        if (CompileError != string.Empty)
                            CompileError = CompileError + "\n";
                        CompileError = CompileError + ce.Line.ToString() + ": " + ce.ErrorText;
                    }

                    throw new ApplicationException("Compilation failed:\n" + CompileError);
                }
                else
                {
                    MyCode = res.CompiledAssembly;
                }
            }
            else
            {
                throw new ApplicationException("Unsupported Language");
            }

            return MyCode;




        }
        /// <summary>
        /// Walks the reference graph depth first; checking Contains before recursing adds each
        /// location once and stops reference cycles. Assembly.Load throws if a reference cannot be
        /// resolved, and that exception propagates.
        /// </summary>
        private static void AddRefAssembly(ArrayList aRefs, Assembly a)
        {
            // Add all of this assemblies references that are not yet in the list
            foreach (AssemblyName an in a.GetReferencedAssemblies())
            {
                Assembly ares = Assembly.Load(an.FullName);
                if (!aRefs.Contains(ares.Location))
                {
                    aRefs.Add(ares.Location);
                    AddRefAssembly(aRefs, ares);
                }
            }


        }

        /// <summary>
        /// Takes the field type as a name string, passed unchanged to CodeMemberField.
        /// </summary>
        static CodeMemberField CreateField(string variableName, string typeName, MemberAttributes Attribute)
        {
            CodeMemberField myField = new CodeMemberField(typeName, variableName);
            myField.Attributes = Attribute;
            return myField;
        }
        static CodeMemberField CreateField(string variableName, Type type, MemberAttributes Attribute)

        {
            CodeMemberField myField = new CodeMemberField(type, variableName);
            myField.Attributes = Attribute;
            return myField;
        }

        /// <summary>
        /// Builds a public instance property whose getter and setter read and write
        /// this.variableName; the attached comment text is fixed apart from the property name.
        /// </summary>
        static CodeMemberProperty CreateProperty(string PropertyName, string variableName, Type variableType)

        {
            CodeMemberProperty myProperty = new CodeMemberProperty();
            myProperty.Attributes = MemberAttributes.Public;
            myProperty.Type = new CodeTypeReference(variableType);
            myProperty.Name = PropertyName;
            myProperty.HasGet = true;
            myProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), variableName)));

            myProperty.HasSet = true;
            myProperty.SetStatements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), variableName), new CodePropertySetValueReferenceExpression()));
            myProperty.Comments.Add(new CodeCommentStatement(string.Format("Get {0}. Item must be a System Enum Type", PropertyName)));
            return myProperty;
        }

        /// <summary>
        /// The get and set bodies are raw snippets emitted as written, so an empty setCode yields a
        /// setter that does nothing.
        /// </summary>
        static CodeMemberProperty CreateProperty(string memberName, Type variableType, string getCode, string setCode, MemberAttributes Attribute)
        {
            CodeMemberProperty myProperty = new CodeMemberProperty();
            myProperty.Type = new CodeTypeReference(variableType);
            myProperty.Name = memberName;

            //Create get;
            myProperty.HasGet = true;
            myProperty.GetStatements.Add(new CodeSnippetExpression( getCode));

            

            //Create set.
            myProperty.HasSet = true;
            myProperty.SetStatements.Add(new CodeSnippetExpression( setCode));
            //Apply these attributes to the property.
            myProperty.Attributes = Attribute;

            //Provide some comment detailing the origin of the property.
            myProperty.Comments.Add(new CodeCommentStatement(string.Format("Specialised Property to {0}", memberName)));

            return myProperty;
        }
        #endregion
    }
}
