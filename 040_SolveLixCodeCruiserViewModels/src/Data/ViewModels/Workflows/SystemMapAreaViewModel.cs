/*
 * Builds a flat list of links from a parent module's workflows to the agents, actions and UI
 * screens that their steps reference. The constructor keeps the parent only when it is a
 * ModuleViewModel, so any other parent leaves Parent null and Links empty. Links is rebuilt on
 * every read by walking each workflow's steps in order.
 */
using System;
using System.Collections.Generic;

using VelveLia.Extensions.DependencyInjection;

using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Workflows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class SystemMapAreaViewModel : DocumentAreaViewModel
    {
        public SystemMapAreaViewModel(BaseTreeViewModel parent)
        {
            // The as cast gives null for a parent that is not a module rather than throwing, and
            // Init still receives the original parent.
            Parent = parent as ModuleViewModel;
            Init(parent);
        }




        public ModuleViewModel Parent { get; }

        public IReadOnlyList<SystemMapLink> Links
        {
            get
            {
                if (Parent?.Model == null)
                {
                    return Array.Empty<SystemMapLink>();
                }

                var links = new List<SystemMapLink>();

                foreach (var workflow in Parent.Model.Workflows)
                {
                    foreach (var step in workflow.Steps)
                    {
                        // A step with AgentRef and UiScreen set but a blank ActionRef yields two
                        // links, of kinds "agent" and then "screen". References that are null,
                        // empty or only whitespace add nothing.
                        if (!string.IsNullOrWhiteSpace(step.AgentRef)) links.Add(new SystemMapLink(workflow.Name, step.Id, "agent", step.AgentRef));
                        if (!string.IsNullOrWhiteSpace(step.ActionRef)) links.Add(new SystemMapLink(workflow.Name, step.Id, "action", step.ActionRef));
                        if (!string.IsNullOrWhiteSpace(step.UiScreen)) links.Add(new SystemMapLink(workflow.Name, step.Id, "screen", step.UiScreen));
                    }
                }

                return links;
            }
        }
    }

    public sealed class SystemMapLink
    {
        public SystemMapLink(string workflow, string stepId, string kind, string target)
        {
            Workflow = workflow;
            StepId = stepId;
            Kind = kind;
            Target = target;
        }

        public string Workflow { get; }
        public string StepId { get; }
        public string Kind { get; }
        public string Target { get; }
    }
}
