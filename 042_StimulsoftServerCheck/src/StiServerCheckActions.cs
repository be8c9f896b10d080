/*
 * Defines the actions a server check can offer to the user after it finds a problem. Each action
 * gives a Name and a Description, and through RemoveCheckAfterInvokeAction it tells the caller
 * whether to drop the owning check once the action has run. The base default is true, and the edit
 * and clean actions keep it. The show, send and PDF actions return false and carry the list of
 * command errors or system exceptions that the check fetched. Invoke in the base class only raises
 * OnAfterAction, and no action here overrides it. The server checks create these actions and add
 * them to their Actions collection.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using Stimulsoft.Report;

namespace Stimulsoft.Server.Check
{
    #region StiServerCheckActions

    /// <summary>
    /// Base type for every check action. Subclasses must supply Name and Description, and may
    /// override RemoveCheckAfterInvokeAction and Invoke. Subscribers to OnAfterAction learn when an
    /// action has been invoked.
    /// </summary>
    public abstract class StiServerCheckerAction
    {
        #region Methods
        /// <summary>
        /// Name is not unique across actions: "Edit", "Clean", "Show All" and "Send Email" each
        /// appear on more than one class. Code that needs to tell actions apart must test the type,
        /// not the Name.
        /// </summary>
        public abstract string Name { get; }

        public abstract string Description { get; }

        /// <summary>
        /// The default of true tells the caller to remove the check that offered this action once
        /// Invoke has run. Actions that only display or send data override this to false so that
        /// the check stays listed.
        /// </summary>
        public virtual bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return true;
            }
        }

        /// <param name="element">Parent object</param>
        public virtual void Invoke(object element, string elementName)
        {
            // The null test raises the event only when at least one handler is attached. This
            // avoids calling an empty delegate. Overrides that want the notification must call
            // base.Invoke.
            if (OnAfterAction != null) OnAfterAction(this);
        }
        #endregion Methods

        #region Events

        /// <summary>
        /// Handlers receive the action that was invoked, so one handler can serve all the actions
        /// of several checks.
        /// </summary>
        public delegate void DoAfterAction(StiServerCheckerAction sender);
        public event DoAfterAction OnAfterAction;
        #endregion Events
    }

    #region Redis actions

    /// <summary>
    /// Offered by the Redis connection-string checks and by the worker Redis check. It has no
    /// Invoke override, so invoking it only raises OnAfterAction, and the inherited true lets the
    /// check be removed.
    /// </summary>
    public class StiEditAzureRedisConnectionStringAction : StiServerCheckerAction
    {
        #region Properties
        public override string Name
        {
            get
            {
                return "Edit";
            }
        }
        public override string Description
        {
            get
            {
                return "Edit settings of the current Azure Redis connection.";
            }
        }
        #endregion Properties
    }
    #endregion Redis actions

    #region Service Bus actions

    /// <summary>
    /// Offered by the Service Bus connection-string checks and by the worker Service Bus check. It
    /// uses the base Invoke and removal behaviour.
    /// </summary>
    public class StiEditAzureServiceBusConnectionStringAction : StiServerCheckerAction
    {
        #region Properties
        public override string Name
        {
            get
            {
                return "Edit";
            }
        }
        public override string Description
        {
            get
            {
                return "Edit settings of the current service bus connection.";
            }
        }
        #endregion Properties
    }
    #endregion Service Bus actions

    #region Binary Storage actions

    /// <summary>
    /// One edit action serves every binary storage check: the empty-string check, the Azure File
    /// and Blob parse checks, and the worker storage check.
    /// </summary>
    public class StiEditBinaryStorageConnectionStringAction : StiServerCheckerAction
    {
        #region Properties
        public override string Name
        {
            get
            {
                return "Edit";
            }
        }
        public override string Description
        {
            get
            {
                return "Edit settings of the current binary storage connection.";
            }
        }
        #endregion Properties
    }
    #endregion Binary Storage actions

    #region SettingsAction

    /// <summary>
    /// Offered by StiCommandsErrorCheck. It restates the base value of true, so the errors check is
    /// removed after cleaning.
    /// </summary>
    public class StiCleanCommandsErrorAction : StiServerCheckerAction
    {
        public override bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return true;
            }
        }

        #region Properties
        public override string Name
        {
            get
            {
                return "Clean";
            }
        }
        public override string Description
        {
            get
            {
                return "Remove All Errors";
            }
        }
        #endregion Properties

    }

    /// <summary>
    /// Offered by StiSystemExceptionsCheck alongside the show, PDF and email actions. The check is
    /// removed after cleaning.
    /// </summary>
    public class StiCleanSystemExceptionsAction : StiServerCheckerAction
    {
        public override bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return true;
            }
        }

        #region Properties
        public override string Name
        {
            get
            {
                return "Clean";
            }
        }
        public override string Description
        {
            get
            {
                return "Remove All Exceptions";
            }
        }
        #endregion Properties

    }


    /// <summary>
    /// Holds the command errors to be sent. It returns false so that the errors check stays visible
    /// after the email has been sent.
    /// </summary>
    public class StiSendEmailCommandsErrorAction : StiServerCheckerAction
    {
        /// <summary>
        /// Set only by the constructor. StiCommandsErrorCheck passes the same list instance here
        /// and to StiShowAllCommandsErrorAction, so any change to the list is seen by both actions.
        /// </summary>
        public List<StiCommandError> Exceptions { get; private set; }

        public override bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return false;
            }
        }

        #region Properties
        public override string Name
        {
            get
            {
                return "Send Email";
            }
        }
        public override string Description
        {
            get
            {
                return "Send Email.";
            }
        }
        #endregion Properties

        public StiSendEmailCommandsErrorAction(List<StiCommandError> exceptions)
        {
            this.Exceptions = exceptions;
        }
    }




    /// <summary>
    /// Carries every command error that StiCommandsErrorCheck fetched for display. The check stays
    /// after the list has been shown.
    /// </summary>
    public class StiShowAllCommandsErrorAction : StiServerCheckerAction
    {
        public List<StiCommandError> Exceptions { get; private set; }

        public override bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return false;
            }
        }

        #region Properties
        public override string Name
        {
            get
            {
                return "Show All";
            }
        }
        public override string Description
        {
            get
            {
                return "Show All";
            }
        }
        #endregion Properties

        public StiShowAllCommandsErrorAction(List<StiCommandError> exceptions)
        {
            this.Exceptions = exceptions;
        }
    }


    /// <summary>
    /// Carries the full system exception list for the PDF action. It returns false so that the
    /// check remains after the PDF has been produced.
    /// </summary>
    public class StiGetAllPDFSystemExceptionsAction : StiServerCheckerAction
    {
        public List<StiException> Exceptions { get; private set; }

        public override bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return false;
            }
        }

        #region Properties
        public override string Name
        {
            get
            {
                return "Get PDF";
            }
        }
        public override string Description
        {
            get
            {
                return "Get PDF";
            }
        }
        #endregion Properties

        public StiGetAllPDFSystemExceptionsAction(List<StiException> exceptions)
        {
            this.Exceptions = exceptions;
        }
    }


    /// <summary>
    /// Carries the full system exception list. It shares the list instance with the PDF and email
    /// actions built by the same check.
    /// </summary>
    public class StiShowAllSystemExceptionsAction : StiServerCheckerAction
    {
        public List<StiException> Exceptions { get; private set; }

        public override bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return false;
            }
        }

        #region Properties
        public override string Name
        {
            get
            {
                return "Show All";
            }
        }
        public override string Description
        {
            get
            {
                return "Show All";
            }
        }
        #endregion Properties

        public StiShowAllSystemExceptionsAction(List<StiException> exceptions)
        {
            this.Exceptions = exceptions;
        }
    }


    /// <summary>
    /// Holds the full system exception list for sending. The check stays after sending.
    /// </summary>
    public class StiSendEmailSystemExceptionsAction : StiServerCheckerAction
    {
        public List<StiException> Exceptions { get; private set; }

        public override bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return false;
            }
        }

        #region Properties
        public override string Name
        {
            get
            {
                return "Send Email";
            }
        }
        public override string Description
        {
            get
            {
                return "Send Email.";
            }
        }
        #endregion Properties

        public StiSendEmailSystemExceptionsAction(List<StiException> exceptions)
        {
            this.Exceptions = exceptions;
        }
    }



    /// <summary>
    /// Unlike the other exception actions, this one receives only the exceptions created after
    /// StiSystemExceptionsCheck.LastViewCreated. The check adds it only when that subset is not
    /// empty.
    /// </summary>
    public class StiShowNewSystemExceptionsAction : StiServerCheckerAction
    {
        public List<StiException> Exceptions { get; private set; }

        public override bool RemoveCheckAfterInvokeAction
        {
            get
            {
                return false;
            }
        }

        #region Properties
        public override string Name
        {
            get
            {
                return "Show New";
            }
        }
        public override string Description
        {
            get
            {
                return "Show Ne System Exception.";
            }
        }
        #endregion Properties

        public StiShowNewSystemExceptionsAction(List<StiException> exceptions)
        {
            this.Exceptions = exceptions;
        }
    }
    #endregion SettingsAction

    #endregion StiServerCheckActions
}
