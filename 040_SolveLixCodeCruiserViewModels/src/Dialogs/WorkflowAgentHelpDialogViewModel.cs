/*
 * Holds the data for a two-language help dialog about the process and digital worker editors. A
 * caller-supplied title becomes the dialog header, and a fixed Russian and a fixed English help
 * text are built in the constructor. The view model keeps the index of the selected tab and raises
 * a change notification for it. Only Ok is configured as a button, and the class has no Pressed
 * override, so button handling stays with the base class. After construction only SelectedTabIndex
 * changes; the title and both texts stay fixed for the life of the instance.
 */
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// Help dialog for Process and Digital Worker editors (RU/EN).
    /// </summary>
    public sealed class WorkflowAgentHelpDialogViewModel: StandardDialogContentViewModel
    {
        /// <summary>
        /// Backing field for SelectedTabIndex. It starts at 0, the default for int, and is written
        /// only through the property setter, so every change raises a notification.
        /// </summary>
        private int _selectedTabIndex;

        /// <summary>
        /// topicTitle is stored as given, with no null or empty check, and becomes the header. This
        /// dialog passes the shared IDialogCommands set and DialogButtons.Ok to the base class
        /// instead of an explicit command array like the other dialogs. The button choice is
        /// therefore expressed as a DialogButtons value.
        /// </summary>
        public WorkflowAgentHelpDialogViewModel(IDialogCommands commands, string topicTitle)
            : base(commands, DialogButtons.Ok)
        {
            // The title is the only value that depends on the caller; everything else set here is
            // the same for every instance. All three properties are get-only, so none of them
            // needs a change notification.
            TopicTitle = topicTitle;
            // The help text is a C# raw string literal. Content starts on the line after the
            // opening quotes, the line break before the closing quotes is dropped, and the
            // whitespace left of the closing quotes is removed from every line. Edited lines must
            // keep at least that indentation or the code will not compile; blank lines are
            // allowed. Guillemets and single double quotes need no escaping, but a run of three
            // double quotes would end the literal and need a longer delimiter.
            RussianText = """
                          Процессы и цифровые сотрудники

                          Что это
                          Процесс — схема шагов бизнес-сценария (приём лида, согласование и т.п.).
                          Цифровой сотрудник (агент) — ИИ-шаг внутри процесса. Он не оркестрирует систему сам: только анализирует контекст и предлагает/выполняет действия из разрешённого списка (allowlist).

                          Как пользоваться процессом
                          1. Создайте процесс (New Process) и укажите сущность (например Lead).
                          2. Добавьте шаги с панели: Задача, Действие, Развилка, Статус.
                          3. Нажмите «Связать»: сначала выберите исходный шаг, затем целевой.
                          4. В свойствах задачи укажите, кто выполняет: человек или цифровой сотрудник; для человека — роль/экран, для сотрудника — агента.
                          5. На переходе задайте условие: Всегда, Фильтр по данным или ссылку на результат.
                          6. «Проверить» — показать ошибки; «Симуляция» — пройти путь по шагам с тестовыми значениями.

                          Поля процесса (Property Grid)
                          Description — пояснение для людей; на исполнение не влияет. Меняйте свободно: это только документация в Studio.
                          Entity — имя сущности, с которой работает процесс (например Lead). Runtime подставляет данные этой записи как $entity. Если сменить Entity на другую, все ссылки вида $entity.Field и шаги смены статуса начнут смотреть на другую сущность — возможны ошибки, если полей там нет.
                          Status — Draft (черновик, можно свободно править) или Published (помечен как готовый к выгрузке в приложение). В самой Studio процесс от Status не запускается. После export runtime обычно берёт Published-версии.
                          Trigger — когда создавать экземпляр процесса в приложении после export: Manual (кнопка/команда пользователя), OnCreate (сразу после создания записи Entity), OnUpdate (после изменения записи). Смена триггера не меняет схему шагов, но меняет момент старта в готовом приложении.

                          Типы шагов
                          Start / End — начало и конец. Start один; без него процесс невалиден. End — точка завершения ветки.
                          Задача (human_task) — процесс останавливается и ждёт исполнителя. В свойствах выберите «Кто выполняет»: человек или цифровой сотрудник. Для человека нужны Role и/или UI screen; для сотрудника — имя агента.
                          Действие (api_action) — система вызывает действие из Action Catalog (создать/обновить, server action и т.п.). Без выбранного «Действия» шаг пустой и не пройдёт проверку.
                          Развилка (condition) — точка ветвления, как развилка на дороге. Сама ничего не проверяет и не заменяет условие на стрелке. Правило «куда идти» задаётся на каждой исходящей стрелке (Всегда / Фильтр / Ссылка). Развилка не обязательна: две стрелки с разными правилами можно вывести и из обычного шага; блок нужен, чтобы схему было проще читать.
                          Статус (status_change) — меняет поле статуса у Entity (например Lead.Status = Qualified). Нужны корректные Entity и имя поля/значения.

                          Важно: «условие перехода» и «блок Развилка» — не одно и то же.
                          Условие перехода — правило на стрелке (равно / содержит / ссылка на результат).
                          Развилка — только узел, откуда расходятся стрелки. Без правил на стрелках развилка бесполезна.

                          Поля шага (правая панель)
                          Эти поля относятся к выбранному на схеме шагу (клик по фигуре). Не все поля нужны каждому типу шага.

                          Id
                          Что это: внутреннее имя шага (start, triage, human_review…). По нему строятся стрелки, fallback и ссылки в условиях.
                          На что влияет: если Id изменится после того, как на него уже ссылаются переходы, связи сломаются (переходы будут указывать на несуществующий шаг). Поэтому Id лучше не менять после связывания; в редакторе он обычно только для чтения.
                          Пример: переход from=triage to=human_review использует Id этих шагов.

                          Заголовок
                          Что это: текст на фигуре схемы для людей («AI triage», «Согласование»).
                          На что влияет: только отображение в Designer и документацию. Runtime ищет шаг по Id, не по заголовку. Можно менять в любой момент без поломки связей.

                          Действие
                          Что это: код из Action Catalog (например Lead.update или имя server action). Актуально для шагов «Действие» и частично «Статус».
                          На что влияет: именно это действие выполнит приложение, когда процесс дойдёт до шага. Смена кода = другое поведение в runtime (другое обновление данных, другой server method). Пустое значение на api_action — ошибка валидации; процесс нельзя считать готовым.
                          Не влияет на: шаги Start/End/Развилка (там действие не используется).

                          Цифровой сотрудник
                          Что это: имя агента из папки Digital workers модуля (например LegalTriageAgent). Нужно, когда у задачи «Кто выполняет» = цифровой сотрудник.
                          На что влияет: какой агент (какая политика, allowlist, порог, автономия) будет вызван. Если указать несуществующее имя — ошибка валидации / сбой на runtime. Если сменить агента на другого — изменится логика triage без изменения остальных шагов процесса.
                          Не влияет на: задачи с исполнителем «человек» и api_action (там агент не вызывается).

                          Роль / UI (два поля)
                          Role (роль / permission)
                          Что это: кому назначить задачу человека (например LeadReview, Manager).
                          На что влияет: в runtime задача попадёт в inbox пользователей с этой ролью/правом. Пустая роль — задача может быть «ничья» или не видна нужным людям.
                          UI screen
                          Что это: имя экрана или wizard, который открыть для разбора задачи (HumanReviewQueue, LeadWizard…).
                          На что влияет: куда попадёт пользователь из Task Inbox. Неверный экран — человек не сможет удобно обработать задачу, хотя процесс технически ждёт завершения.
                          Когда заполнять: для задачи с исполнителем «человек»; для цифрового сотрудника можно задать как экран ручного разбора после fallback.

                          Fallback step
                          Что это: Id другого шага, куда перейти, если агент не уверен или Verification Gate требует человека (низкий confidence, needsHumanReview).
                          На что влияет: безопасный обходной путь вместо «тихого» автодействия. Обычно это human_task. Если fallback пустой, при низкой уверенности процесс может застрять или пойти по обычной стрелке без ручной проверки — риск ошибочного автоисполнения.
                          Пример: у шага triage указать Fallback = human_review.

                          Условие перехода (поле выбранной стрелки, не шага и не развилки)
                          Что это: когда разрешено идти по этой стрелке.
                          Варианты в редакторе:
                          Всегда — стрелка доступна без проверки.
                          Фильтр по данным — поле равно / содержит / больше… (как фильтр в запросах; внутри хранится FilterSet JSON).
                          Ссылка на результат — например «нужна проверка человеком» (agentResult.needsHumanReview).
                          На что влияет: какую ветку выберет runtime. Неверный ref — ошибка «Проверить». Две стрелки «Всегда» без приоритета — неоднозначный путь.
                          Не путать с блоком Развилка: развилка только рисует точку ветвления; правило всегда на стрелке.
                          Как править: клик по стрелке (или строке в списке переходов) → блок «Условие на этой стрелке» справа.

                          Поля агента
                          Открываются в редакторе Digital worker и частично дублируются в Property Grid.

                          Role
                          Что это: код роли цифрового сотрудника (LegalAssistant, IntakeTriage…). Это не Windows-роль пользователя, а ярлык специализации агента.
                          На что влияет: отображение, смысл политики, подсказки Ai Assistant. Само по себе не даёт прав в системе. Права на действия задаёт только Allowlist. Смена Role без правки MD-политики может запутать модель (в тексте политики всё ещё старая роль).

                          Status
                          Draft — черновик, можно настраивать.
                          Active — агент готов к использованию в процессах/runtime.
                          Disabled — агент выключен: даже если шаг процесса на него ссылается, runtime не должен его вызывать (нужен человек или другой путь).
                          На что влияет: можно ли реально запускать агента после export. Смена Active → Disabled срочно отключает ИИ-шаг без удаления процесса.

                          Autonomy (A0–A3)
                          Уровень самостоятельности при успешной проверке (Verification Gate + allowlist).
                          A0 — только анализ/наблюдение, действий не выполняет.
                          A1 — предлагает recommendedAction человеку, сам не меняет данные (по умолчанию безопасный режим).
                          A2 — может создавать черновики/подготавливать изменения без высокорисковых операций.
                          A3 — может автоматически выполнить низкорисковое действие из Allowlist, если confidence выше порога.
                          На что влияет: будет ли система ждать человека после ответа агента. Повышение A1→A3 без жёсткого Allowlist и высокого порога увеличивает риск ошибочных автоизменений данных.

                          Confidence threshold (порог уверенности)
                          Что это: число от 0 до 1 (часто 0.8). Сравнивается с confidence в ответе модели.
                          На что влияет: если confidence ниже порога → needsHumanReview = true и/или переход на Fallback. Порог 0.9 — чаще зовут человека (осторожнее). Порог 0.5 — чаще автопроход (рискованнее). Не заменяет Allowlist: даже при высокой уверенности действие вне списка запрещено.

                          Model profile
                          Что это: имя профиля LLM в runtime (обычно default).
                          На что влияет: какая модель/настройки используются при вызове агента в приложении. В Studio на схему процесса почти не влияет. Меняйте, только если в export-приложении реально настроены несколько профилей; иначе оставьте default.

                          Output schema
                          Что это: имя/описание ожидаемой структуры JSON ответа (например поля confidence, needsHumanReview, recommendedAction, warnings).
                          На что влияет: Verification Gate проверяет, что ответ похож на контракт. Если схема и реальный ответ разъедутся, результат могут отклонить и отправить к человеку. Смена схемы требует согласования с текстом политики (MD) и с условиями на стрелках (agentResult.*).

                          Allowlist
                          Что это: белый список кодов действий из Action Catalog, которые агенту разрешено рекомендовать или (при A3) выполнять.
                          На что влияет: безопасность. Агент не может «придумать» SQL или чужой метод вне списка. Пустой Allowlist — агент бесполезен для действий (только текст/анализ). Слишком широкий список + высокая автономия = больше риска. Добавление/удаление пунктов сразу меняет, что можно сделать на шаге agent в процессе.

                          Политика (MD)
                          Что это: текстовая инструкция для модели в файле .md: секции Role, Task, Rules, Fallback.
                          На что влияет: как модель рассуждает и что пишет в JSON (когда звать человека, какие поля не выдумывать). Это не исполняемый код и не замена Allowlist/Autonomy. Плохая политика → плохие рекомендации при том же пороге и списке действий. Хорошая практика: явно запретить выдумывать поля и требовать needsHumanReview при сомнении.

                          Ai Assistant
                          Что это: создание и правка процессов/агентов через чат теми же инструментами, что и ручной Designer (не отдельная «магия»).
                          Как пользоваться:
                          1. Опишите задачу («создай процесс приёма Lead и агента triage»).
                          2. Получите plan/preview (dryRun).
                          3. Подтвердите apply (confirm) — в проект запишутся YAML/MD.
                          4. Studio откроет Designer созданных объектов для ручной доработки.
                          FocusContext: если в Studio открыт процесс/агент (или выбран шаг), в сообщение чата добавляется служебная строка с именем процесса, шага, action/agent. Это помогает ассистенту править именно выбранный узел («ужесточи политику», «добавь шаг согласования»), а не создавать всё заново.
                          Важно: после AI всегда проверяйте Allowlist, Trigger, Entity и условия стрелок вручную — чат ускоряет черновик, ответственность за безопасность остаётся за вами.
                          """;
            // Built the same way as the Russian text and ordered section by section like it. It
            // covers what processes and digital workers are, six steps for building a process, and
            // the process fields Description, Entity, Status and Trigger. It then covers the step
            // types; the step properties Id, Title, Action, Digital worker, Role and UI screen,
            // and Fallback; and transition conditions. The agent fields follow: Role, Status,
            // Autonomy A0 to A3, Confidence threshold, Model profile, Output schema, Allowlist and
            // the markdown policy. It ends with the Ai Assistant.
            EnglishText = """
                          Processes and digital workers

                          What this is
                          A Process is a business flow of steps (lead intake, approval, etc.).
                          A Digital worker (agent) is an AI step inside a process. It does not orchestrate the system by itself: it analyzes context and may recommend or execute only allowlisted actions.

                          How to use a process
                          1. Create a process (New Process) and set the entity (e.g. Lead).
                          2. Add steps from the toolbar: Task, Action, Fork, Status.
                          3. Click Connect: select the source step, then the target step.
                          4. In task properties choose who performs it: human or digital worker; bind role/UI or agent accordingly.
                          5. On transitions set a condition: Always, data Filter, or a result ref like agentResult.needsHumanReview.
                          6. Validate shows errors; Simulation walks the path step-by-step using test values.

                          Process fields (Property Grid)
                          Description — notes for people; does not affect execution. Change freely; it is documentation only.
                          Entity — the record type the process runs on (e.g. Lead). Runtime exposes that record as $entity. Changing Entity retargets $entity.Field refs and status steps; missing fields will break the flow.
                          Status — Draft (editable draft) or Published (marked ready for export). Studio does not start instances from Status alone. Exported runtime typically uses Published definitions.
                          Trigger — when an instance starts after export: Manual (user command), OnCreate (after entity create), OnUpdate (after entity update). Changing Trigger does not change the graph, only the start moment in the app.

                          Step types
                          Start / End — begin and end. Keep exactly one Start. End finishes a branch.
                          Human task — waits for a performer. In properties set Who performs: human or digital worker. Humans need Role and/or UI screen; digital workers need an agent name.
                          Action (api_action) — calls an Action Catalog entry (CRUD / server action). Empty Action fails validation.
                          Condition (fork) — a branching point only. It does not evaluate a filter. Path rules live on outgoing arrows. Optional: you can branch from any step with multiple arrows.
                          Status change — updates an entity status field (e.g. Lead.Status = Qualified).

                          Transition condition ≠ Condition/fork block: the block is a visual fork; the rule is always on the arrow.

                          Step properties (right panel)

                          Id
                          What it is: the technical step key (start, triage, human_review…). Transitions, fallback, and condition refs use this key.
                          What it affects: if Id changes after edges already point to it, links break. Prefer not renaming after connecting; the editor often keeps Id read-only.
                          Example: transition from=triage to=human_review uses those Ids.

                          Title
                          What it is: the label drawn on the shape («AI triage», «Approval»).
                          What it affects: Designer display/documentation only. Runtime resolves steps by Id, not Title. Safe to rename anytime.

                          Action
                          What it is: an Action Catalog code (e.g. Lead.update or a server action name). Used mainly by Action / Status steps.
                          What it affects: the exact operation executed when the instance reaches this step. Changing the code changes runtime behavior. Empty Action on api_action fails validation.
                          Not used by: Start / End / Condition steps.

                          Digital worker
                          What it is: the agent name from the module Digital workers folder (e.g. LegalTriageAgent). Required when Who performs = digital worker.
                          What it affects: which policy, allowlist, threshold, and autonomy apply. A missing name fails validation / runtime. Switching agents changes triage logic without rewriting the rest of the graph.
                          Not used by: human-assigned tasks and api_action steps.

                          Role / UI (two fields)
                          Role
                          What it is: who owns a human-assigned task (e.g. LeadReview, Manager).
                          What it affects: which users see the task in Task Inbox after export. Empty role may leave the task unassigned or invisible.
                          UI screen
                          What it is: screen or wizard to open for review (HumanReviewQueue, LeadWizard…).
                          What it affects: where the human works the task. A wrong screen hurts usability even if the workflow is waiting correctly.
                          When to fill: required for human_task; optional on agent steps as the manual-review UI after fallback.

                          Fallback step
                          What it is: Id of another step to go to when confidence is low or the Verification Gate requires a human (needsHumanReview).
                          What it affects: the safe path instead of silent auto-action. Usually a human_task. Empty fallback may stall the instance or continue without review — higher risk of bad auto-updates.
                          Example: set triage Fallback = human_review.

                          Transition condition (selected edge, not the step itself)
                          What it is: when this arrow is taken after the current step completes.
                          Options:
                          always — take this edge (subject to priority if several exist).
                          FilterSet JSON — condition on entity/context data.
                          Result refs — agentResult.needsHumanReview, stepResult.… look at agent/step output.
                          What it affects: the instance route. Bad refs fail Validate. Multiple always edges need clear priority; Simulate picks the first by priority.
                          How to edit: select a row under Transitions, then edit the condition box.

                          Agent fields
                          Edited in the Digital worker designer and Property Grid.

                          Role
                          What it is: the agent specialty code (LegalAssistant, IntakeTriage…). Not a Windows user role.
                          What it affects: labeling, policy meaning, Ai Assistant hints. It does not grant system permissions — Allowlist does. Changing Role without updating MD policy can confuse the model.

                          Status
                          Draft — still being configured.
                          Active — allowed for process/runtime use.
                          Disabled — must not be invoked even if a process step still references it (use a human path instead).
                          What it affects: whether the agent can run after export. Active → Disabled is a fast kill-switch without deleting the process.

                          Autonomy (A0–A3)
                          How independently the agent may act after Verification Gate + allowlist checks.
                          A0 — observe/analyze only; no actions.
                          A1 — recommend an action to a human; do not change data (safe default).
                          A2 — may prepare drafts without high-risk commits.
                          A3 — may auto-execute low-risk allowlisted actions when confidence is above threshold.
                          What it affects: whether the flow waits for a human after the agent answers. Raising A1→A3 without a tight Allowlist and a high threshold increases auto-change risk.

                          Confidence threshold
                          What it is: a 0–1 number (often 0.8) compared to model confidence.
                          What it affects: below threshold → needsHumanReview and/or Fallback. 0.9 means more human reviews (safer); 0.5 means more auto-continue (riskier). It does not replace Allowlist: actions outside the list stay forbidden even at high confidence.

                          Model profile
                          What it is: LLM profile name in the exported app (usually default).
                          What it affects: which model/settings run at invocation time. Little effect on the Studio graph. Change only if multiple profiles are configured in the app.

                          Output schema
                          What it is: expected JSON shape (confidence, needsHumanReview, recommendedAction, warnings, …).
                          What it affects: Verification Gate acceptance. If the real answer diverges from the schema, the result may be rejected and routed to a human. Changing the schema must stay aligned with MD policy and transition refs (agentResult.*).

                          Allowlist
                          What it is: the only Action Catalog codes the agent may recommend or (at A3) execute.
                          What it affects: safety. The agent cannot invent SQL or arbitrary methods. Empty allowlist = no actionable output. A wide allowlist plus high autonomy increases risk. Editing the list immediately changes what the agent step can do.

                          Policy (MD)
                          What it is: markdown instructions (Role / Task / Rules / Fallback) stored beside the agent YAML.
                          What it affects: how the model reasons and what it puts in JSON. It is not executable code and does not replace Allowlist/Autonomy. Weak policy → weak recommendations at the same threshold. Best practice: forbid inventing fields and require needsHumanReview on ambiguity.

                          Ai Assistant
                          What it is: chat-based create/edit of the same processes and agents you edit manually (same model files, not a separate engine).
                          How to use:
                          1. Describe the goal («create Lead intake process and triage agent»).
                          2. Review plan/preview (dryRun).
                          3. Confirm apply — YAML/MD are written to the project.
                          4. Studio opens Designers for manual polish.
                          FocusContext: when a process/agent (or step) is open/selected, chat includes a focus line with workflow/step/action/agent ids so the assistant updates that node («tighten policy», «add approval step») instead of recreating everything.
                          Important: after AI, always review Allowlist, Trigger, Entity, and transition conditions yourself — chat drafts faster; you own the safety settings.
                          """;
        }

        /// <summary>
        /// Returns the caller's title on every read. TopicTitle is get-only, so the header cannot
        /// change for the life of the instance, and a null title passed in reaches the header as
        /// null.
        /// </summary>
        public override string Header => TopicTitle;

        /// <summary>
        /// Public as well as feeding Header, so bindings can read the title directly, apart from
        /// the header override.
        /// </summary>
        public string TopicTitle { get; }

        /// <summary>
        /// The two texts are independent literals that no code keeps in step, so a change to one
        /// has to be copied into the other by hand. They are not word-for-word equal. The Russian
        /// text opens the step properties section by saying not every field applies to every step
        /// type, and the English text leaves this out. Only the English transition section says
        /// Simulate picks the first always edge by priority.
        /// </summary>
        public string RussianText { get; }

        /// <summary>
        /// The texts name editor commands and labels, such as New Process, Connect, Validate,
        /// Property Grid and Task Inbox, only as plain words. If one of those labels is renamed in
        /// the editor, both texts must be edited to match. The value is set once per instance in
        /// the constructor.
        /// </summary>
        public string EnglishText { get; }

        /// <summary>
        /// The only mutable state of the view model. The setter stores any int as given; the view
        /// model itself does no range check against the number of tabs.
        /// </summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            // The setter does not compare against the current value. Assigning the same index
            // again, for example a binding writing back the index it just read, still raises a
            // notification.
            set
            {
                // The index is stored before the notification so listeners that read
                // SelectedTabIndex in their handler see the new value. Swapping the two lines
                // would give them the old one.
                _selectedTabIndex = value;
                // nameof keeps the name string in step with the property if it is renamed.
                // OnPropertyChanged is inherited, since this class does not declare it.
                OnPropertyChanged(nameof(SelectedTabIndex));
            }
        }
    }
}
