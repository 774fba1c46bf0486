/*
 * Single-object counterpart of CodeTransformationBusinessObject that adds the same variable naming
 * to SingleTransformationBusinessObject<T1>. T1 must itself be a variable holder.
 */
using System;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex {
    [Serializable]
    public abstract class SingleCodeTransformationBusinessObject<T1> : SingleTransformationBusinessObject<T1>, IVariableHolder where T1 : class, IVariableHolder {
        string _variable;

        protected SingleCodeTransformationBusinessObject() {
        }

        public virtual string Variable {
            get {
                if(string.IsNullOrWhiteSpace(_variable)) {
                    if(string.IsNullOrWhiteSpace(Name)) {
                        return _variable;
                    }

                    // The derived name is cached in the field here. After the first read it no
                    // longer follows changes to Name until Variable is set again.
                    _variable = FormatVariable(Name);
                }

                return _variable;
            }

            set {
                _variable = value;
            }
        }

        public string FormatVariable(string variable) {
            if(string.IsNullOrEmpty(variable)) {
                return variable;
            }

            if(char.IsLower(variable, 0)) {
                return variable;
            }

            return string.Format("_{0}{1}", char.ToLower(variable[0]), variable.Substring(1));
        }
    }
}
