/*
 * Copies localized values from an embedded .resources stream onto an object and onto the
 * components held in its fields, using reflection and ComponentResourceManager. load_resources
 * suspends the target's layout around ApplyResources and discards any exception. ApplyResources
 * reads the resource keys once. For each field it finds a key prefix with GetComponentName,
 * applies that prefix's entries and fills list properties through ApplyListProperties, then
 * applies the "$this" entries to the target itself. Field controls that have children have their
 * layout suspended before any value is set and resumed at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace ldr
{
    public class ResourceLoader
    {
        /// <summary>
        /// Selects instance fields or properties, public or private, of exactly one class level;
        /// base classes need their own lookup.
        /// </summary>
        private const BindingFlags DeclaredMembers = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public ResourceLoader()
        {

        }

        /// <summary>
        /// Any exception is swallowed, so a failure part way through leaves the target partly
        /// updated with no signal to the caller.
        /// </summary>
        public static void load_resources(object target)
        {
            try
            {
                Control targetControl = target as Control;
                if (targetControl != null)
                {
                    targetControl.SuspendLayout();
                }

                try
                {
                    ApplyResources(target);
                }
                finally
                {
                    if (targetControl != null)
                    {
                        targetControl.ResumeLayout(false);
                    }
                }
            }
            catch
            {
            }
        }

        private static void ApplyResources(object target)
        {
            Type type = target.GetType();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;

            // Tries the culture-specific stream first, e.g. type MyApp.MainForm under de-DE gives
            // MyApp.MainForm.de-DE.resources, then MyApp.MainForm.resources; with neither stream,
            // nothing changes.
            Stream stream = type.Assembly.GetManifestResourceStream(type.FullName + "." + culture.Name + ".resources");
            if (stream == null)
            {
                stream = type.Assembly.GetManifestResourceStream(type.FullName + ".resources");
            }
            if (stream == null)
            {
                return;
            }

            ResourceSet resourceSet = new ResourceSet(stream);
            IDictionaryEnumerator enumerator = resourceSet.GetEnumerator();
            // Holds only the keys of the one stream found; later key checks consult it, so when a
            // culture-specific file exists, keys present only in the neutral file fail those
            // checks.
            Hashtable resourceKeys = new Hashtable();
            while (enumerator.MoveNext())
            {
                resourceKeys.Add(enumerator.Key, enumerator.Value);
            }
            resourceSet.Close();
            if (resourceKeys.Count == 0)
            {
                return;
            }

            FieldInfo[] fields = GetFields(target, type);

            // Suspends each field control that has children before any resource is applied, so
            // property changes do not trigger layout passes.
            foreach (FieldInfo field in fields)
            {
                Control control = GetControlWithChildren(target, field);
                if (control != null)
                {
                    control.SuspendLayout();
                }
            }

            ComponentResourceManager resources = new ComponentResourceManager(type);

            foreach (FieldInfo field in fields)
            {
                // Skips value-type and NonSerialized fields; only non-null class instances with a
                // resolved name receive resources.
                if (field.IsNotSerialized || !field.FieldType.IsClass)
                {
                    continue;
                }

                object value = field.GetValue(target);
                if (value == null)
                {
                    continue;
                }

                string name = GetComponentName(target, type, field, value);
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                resources.ApplyResources(value, name);
                ApplyListProperties(resources, resourceKeys, value, name);
            }

            try
            {
                // Entries keyed "$this.*" belong to the target itself; failures here are ignored
                // so the code below still runs.
                resources.ApplyResources(target, "$this");
            }
            catch
            {
            }

            if (resourceKeys.ContainsKey("$this.AutoScaleDimensions"))
            {
                object dimensions = resources.GetObject("$this.AutoScaleDimensions");
                // Only a stored Size is converted to SizeF; a value of any other type leaves
                // AutoScaleDimensions unchanged.
                if (dimensions is Size)
                {
                    Size size = (Size)dimensions;
                    ((ContainerControl)target).AutoScaleDimensions = new SizeF(size.Width, size.Height);
                }
            }

            // Resumes the same controls in reverse field order, each followed by an immediate
            // layout pass.
            for (int i = fields.Length - 1; i >= 0; i--)
            {
                Control control = GetControlWithChildren(target, fields[i]);
                if (control != null)
                {
                    control.ResumeLayout(false);
                    control.PerformLayout();
                }
            }
        }

        /// <summary>
        /// For a Component the walk climbs base types and stops before Component, so a Form
        /// subclass also gathers the fields of Form, ContainerControl, ScrollableControl and
        /// Control; other objects yield only their own class's fields.
        /// </summary>
        private static FieldInfo[] GetFields(object target, Type type)
        {
            if (!(target is Component))
            {
                return type.GetFields(DeclaredMembers);
            }

            List<FieldInfo> fields = new List<FieldInfo>();
            Type current = type;
            while (current != null)
            {
                fields.AddRange(current.GetFields(DeclaredMembers));
                current = current.BaseType;
                if (current == typeof(Component))
                {
                    break;
                }
            }
            return fields.ToArray();
        }

        /// <summary>
        /// Returns the field's value only when it is a Control with at least one child, so leaf
        /// controls are never suspended or resumed.
        /// </summary>
        private static Control GetControlWithChildren(object target, FieldInfo field)
        {
            if (!field.FieldType.IsClass)
            {
                return null;
            }

            Control control = field.GetValue(target) as Control;
            if (control != null && control.Controls.Count > 0)
            {
                return control;
            }
            return null;
        }

        /// <summary>
        /// Resolves the key prefix in three steps: the object's string Name property, else a
        /// declared property of the target returning that same instance, else the field name. E.g.
        /// field _ok holding a Button named okButton yields okButton; with an empty Name it yields
        /// _ok.
        /// </summary>
        private static string GetComponentName(object target, Type type, FieldInfo field, object value)
        {
            string name = null;

            PropertyInfo nameProperty = value.GetType().GetProperty("Name", typeof(string));
            if (nameProperty != null)
            {
                try
                {
                    name = (string)nameProperty.GetValue(value, null);
                }
                catch
                {
                }
            }

            if (string.IsNullOrEmpty(name))
            {
                foreach (PropertyInfo property in type.GetProperties(DeclaredMembers))
                {
                    MethodInfo getter = property.GetGetMethod(true);
                    // The getter must return exactly the value's runtime type and take no
                    // parameters, which excludes indexers; the match is by reference.
                    if (getter == null || getter.ReturnType != value.GetType() || getter.GetParameters().Length != 0)
                    {
                        continue;
                    }

                    object propertyValue = getter.Invoke(target, null);
                    if (propertyValue == value)
                    {
                        name = property.Name;
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(name))
            {
                name = field.Name;
            }

            return name;
        }

        /// <summary>
        /// Content-serialized list properties are filled element by element. For name comboBox1 and
        /// property Items, index 0 reads key comboBox1.Items, index 1 comboBox1.Items1, index 2
        /// comboBox1.Items2.
        /// </summary>
        private static void ApplyListProperties(ComponentResourceManager resources, Hashtable resourceKeys, object value, string name)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value);
            for (int p = 0; p < properties.Count; p++)
            {
                PropertyDescriptor descriptor = properties[p];
                if (descriptor.SerializationVisibility != DesignerSerializationVisibility.Content)
                {
                    continue;
                }

                IList list = descriptor.GetValue(value) as IList;
                if (list == null)
                {
                    continue;
                }

                for (int i = 0; i < list.Count; i++)
                {
                    string key = name + "." + descriptor.Name;
                    if (i > 0)
                    {
                        key += i.ToString();
                    }

                    // Only existing indexes that have a key are replaced; the list never grows,
                    // and a failed assignment, such as on a read-only list, is ignored.
                    if (!resourceKeys.ContainsKey(key))
                    {
                        continue;
                    }

                    object item = resources.GetObject(key);
                    try
                    {
                        list[i] = item;
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
