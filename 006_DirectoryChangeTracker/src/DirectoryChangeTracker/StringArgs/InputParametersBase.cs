/*
 * Base for typed parameter sets. ReadParams parses the arguments with a parser that enforces the
 * constructor's count, then passes each one to the subclass's LoadParam and throws
 * UnknownParameterException at the first one it rejects.
 */
namespace DirectoryChangeTracker.StringArgs
{
    using System.Collections.Generic;

    public abstract class InputParametersBase
    {
        public InputParametersBase(int parameterCount)
        {
            m_parser = new ParameterParser(parameterCount);
        }

        protected abstract bool LoadParam(Parameter parameter);

        /// <summary>
        /// Needs ReadParams to have run first; each call re-parses the stored deferred sequence.
        /// </summary>
        public bool Contains(string parameterName)
        {
            foreach (var p in m_parameters)
                if (p.Name == parameterName) return true;
            return false;
        }

        public void ReadParams(string[] args)
        {
            m_parameters = m_parser.ReadParams(args);
            foreach (var param in m_parameters)
            {
                if (!LoadParam(param)) throw new UnknownParameterException(param);
            }
        }

        private readonly ParameterParser m_parser;
        private IEnumerable<Parameter> m_parameters;
    }
}
