/*
 * Converter for IWizardItem that reads an object as a WizardPagesGroup when it has a "pages" field
 * and as a StepWizardPage otherwise, and writes the runtime class with an options copy stripped of
 * this converter.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy;

internal sealed class WizardItemContractJsonConverter :
    JsonConverter<IWizardItem>
{
    /// <summary>
    /// Copies the options and removes each WizardItemContractJsonConverter, iterating backwards so
    /// RemoveAt does not skip entries.
    /// </summary>
    private static JsonSerializerOptions WithoutRecursiveWizardItemConverters(JsonSerializerOptions source)
    {
        var options = new JsonSerializerOptions(source);

        for (int i = options.Converters.Count - 1; i >= 0; i--)
        {
            if (options.Converters[i] is WizardItemContractJsonConverter)
                options.Converters.RemoveAt(i);
        }

        return options;
    }

    public override IWizardItem? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        using var doc = JsonDocument.ParseValue( ref reader );

        if (doc.RootElement.TryGetProperty( "pages", out var _ ))
        {
            return JsonSerializer.Deserialize<WizardPagesGroup>( doc, options );
        }
        else
        {
            // Every object without "pages", including {} or a group whose field name is
            // misspelled, falls back to StepWizardPage instead of failing.
            return JsonSerializer.Deserialize<StepWizardPage>( doc, options );
        }
    }

    public override void Write(Utf8JsonWriter writer, IWizardItem value, JsonSerializerOptions options)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        var safe = WithoutRecursiveWizardItemConverters( options );

        // Only these two classes are handled; any other IWizardItem throws
        // ArgumentOutOfRangeException.
        switch (value)
        {
            case StepWizardPage startStepWizardPage:
                JsonSerializer.Serialize( writer, startStepWizardPage, safe );
                break;

            case WizardPagesGroup wizardPagesGroup:
                JsonSerializer.Serialize( writer, wizardPagesGroup, safe );
                break;

            default:
                throw new ArgumentOutOfRangeException( nameof( value ) );
        }
    }
}
