/*
 * Turns the raw argument array into ICommandLineArguments using the CommandLine library's default
 * parser, and reports each parse error through the injected message service. A successful parse
 * returns the bound CommandLineArguments. Any other outcome returns null, including the library's
 * own help or version requests, which come back as not-parsed results. Callers treat null as a
 * signal to stop quietly.
 */
namespace SolveLix.CodeCruiser.Export.Runner.CommandLine
{
    using System;

    using SolveLix.Services.Contracts;

    using global::CommandLine;

    public sealed class CommandLineParserService : ICommandLineParserService
    {
        public CommandLineParserService(IMessageService messageService)
        {
            this.MessageService = messageService;
        }

        private IMessageService MessageService { get; set; }

        public ICommandLineArguments Parse(string[] args)
        {
            try
            {
                var parserResult =
                    global::CommandLine.Parser.Default.ParseArguments<CommandLineArguments>(args);
                // Tag names the concrete result type, so each cast below matches the object it is
                // applied to.
                switch (parserResult.Tag)
                {
                    case ParserResultType.Parsed:
                        var parsed = (Parsed<CommandLineArguments>)parserResult;
                        return parsed.Value;
                    
                    case ParserResultType.NotParsed:
                        var notParsed = (NotParsed<CommandLineArguments>)parserResult;
                        foreach (var error in notParsed.Errors)
                        {
                            this.MessageService.Error(error.ToString());
                        }

                        return null;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (ArgumentNullException ex)
            {
                // The library throws ArgumentNullException for a null argument array; that case
                // becomes a warning and a null result instead of an exception.
                this.MessageService.Warn("Fail to parse command line '{0}'", ex.Message);
                return null;
            }
        }
    }
}
