/*
 * Base for code-generating business objects that adds a variable name to the template rendering
 * inherited from TransformationBusinessObject<T>. Variable falls back to a name derived from Name
 * when none is set. Export writes the rendered template text to the stream as UTF-16.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex {
    [Serializable]
    public abstract class CodeTransformationBusinessObject<T> : TransformationBusinessObject<T>, IVariableHolder where T : class {
        string _variable = string.Empty;

        protected CodeTransformationBusinessObject() {
        }

        protected CodeTransformationBusinessObject(CodeTransformationBusinessObject<T> origin) : base(origin) {
            _variable = origin._variable;
        }

        [Browsable(false)]
        public virtual string Variable
        {
            get
            {
                // A value that was set explicitly wins. Otherwise the name is recomputed from Name
                // on every read and never stored, so later changes to Name show through.
                if (!string.IsNullOrWhiteSpace(_variable)) {
                    return _variable;
                }
                else if (string.IsNullOrWhiteSpace(Name)) {
                    // With no usable Name, the raw field is returned, which may be empty or
                    // whitespace.
                    return _variable;
                }
                else {
                    return FormatVariable(Name);
                }
            }

            set
            {
                _variable = value;
            }
        }

        public override void Export(Stream stream, ITransformationContext context, IPlatform platform) {
            // Encoding.Unicode writes UTF-16 with a byte order mark, and disposing the writer also
            // closes the caller's stream.
            using(var str = new StreamWriter(stream, Encoding.Unicode)) {
                str.Write(TransformToCreateScript(context, platform));
            }
        }

        public override void Export(Stream stream, ITransformationContext context, IPlatform platform, IPlatform sqlPlatform) {
            // sqlPlatform is ignored, so the output depends only on platform.
            Export(stream, context, platform);
        }

        public string FormatVariable(string variable) {
            if(string.IsNullOrEmpty(variable)) {
                return variable;
            }

            if(char.IsLower(variable, 0)) {
                return variable;
            }

            // Example: "OrderId" becomes "_orderId", and "orderId" is returned unchanged because
            // its first char is lowercase. A leading digit also reaches this line, so "1Abc"
            // becomes "_1Abc".
            return string.Format("_{0}{1}", char.ToLower(variable[0]), variable.Substring(1));
        }
    }
}
