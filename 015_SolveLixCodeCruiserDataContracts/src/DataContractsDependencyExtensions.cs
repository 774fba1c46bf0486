/*
 * Registers the data-contract services as singletons, so each service provider builds one instance
 * per registration and shares it. IExpressionTranslator has three registrations: resolving
 * IEnumerable<IExpressionTranslator> returns all three in registration order. The collection is
 * returned so calls can be chained.
 */
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.FieldExtraction;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Plain;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.StringConcatination;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;

namespace SolveLix.CodeCruiser.Data.Contracts
{
    public static class DataContractsDependencyExtensions
    {
        /// <summary>
        /// Registers the expression parsers, translators and the field expression processor, and
        /// the control properties service.
        /// </summary>
        public static IServiceCollection AddCodeCruiserDataContractsDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IPlainExpressionParser, PlainExpressionParser>();
            services.AddSingleton<IStringConcatenationExpressionParser, StringConcatenationExpressionParser>();
            services.AddSingleton<IPlaceHolderExtractor, PlaceHolderExtractor>();
            // With the standard container, resolving a single IExpressionTranslator returns the
            // last registration, the Entity Framework one. Reordering these lines changes which
            // one that is, and the order of the enumerated translators.
            services.AddSingleton<IExpressionTranslator, PlainExpressionTranslator>();
            services.AddSingleton<IExpressionTranslator, StringConcatenationExpressionTranslator>();
            services.AddSingleton<IExpressionTranslator, EntityFrameworkStringConcatenationExpressionTranslator>();
            services.AddSingleton<IFieldExpressionProcessor, FieldExpressionProcessor>();
            services.AddSingleton<IControlPropertiesService, ControlPropertiesService>();
            return services;
        }
    }
}
