/*
 * Holds one expression link for a filter combo box, with the brush used to draw its prefix. The
 * shown result is split at its last dot into a prefix and a body, so the two parts can be drawn
 * separately. The four static brushes are each created once and shared by every item that receives
 * them.
 */
using System;

using JetBrains.Annotations;

using System.Windows.Media;

using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter
{
    internal sealed class LinkComboBoxItem
    {
        #region Static fields and constants

        public static readonly Brush OriginBrush = new SolidColorBrush(Colors.ForestGreen);

        public static readonly Brush ParametersBrush = new SolidColorBrush(Colors.BlueViolet);

        public static readonly Brush ServerGlobalContextBrush = new SolidColorBrush(Colors.SlateGray);

        public static readonly Brush ClientGlobalContextBrush = new SolidColorBrush(Colors.DodgerBlue);

        #endregion


        #region Constructor

        /// <summary>
        /// Any brush may be passed; the static brushes above are only ready-made choices.
        /// </summary>
        public LinkComboBoxItem(TypedExpressionLink link, Brush prefixBrush)
        {
            Link = link;
            PrefixBrush = prefixBrush;
        }

        #endregion


        #region Instance Properties

        public TypedExpressionLink Link { get; private set; }

        public Brush PrefixBrush { get; private set; }

        [UsedImplicitly]
        public string FilterValue => Link.FilterValue;

        [UsedImplicitly]
        public string Result => Link.Result;

        [UsedImplicitly]
        public string ResultPrefix
        {
            get
            {
                if (string.IsNullOrEmpty(Result))
                {
                    return string.Empty;
                }

                // Ordinal search, so the split does not depend on culture rules.
                var index = Result.LastIndexOf(".", StringComparison.Ordinal);

                // A result with no dot (-1) or with only a leading dot (0) has no prefix.
                if (index <= 0)
                {
                    return string.Empty;
                }

                // For "a.b.c" the last dot is at 3, so the prefix is "a.b.", dot included.
                return Result.Substring(0, index + 1);
            }
        }

        [UsedImplicitly]
        public string ResultBody
        {
            get
            {
                if (string.IsNullOrEmpty(Result))
                {
                    return string.Empty;
                }

                var index = Result.LastIndexOf(".", StringComparison.Ordinal);

                // Mirrors the prefix rule, so that prefix plus body always rebuilds the whole
                // result; ".x" gives an empty prefix and the body ".x".
                if (index <= 0)
                {
                    return Result;
                }

                // For "a.b.c" with the dot at 3, this takes length 5 - 3 - 1 = 1 from index 4,
                // giving "c".
                return Result.Substring(index + 1, Result.Length - index - 1);
            }
        }
        #endregion
    }
}
