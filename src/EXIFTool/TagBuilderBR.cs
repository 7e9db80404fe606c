using System;
using System.Collections.Generic;
using System.Text;

namespace EXIFDateChanger.EXIFTool
{
    /// <summary>
    /// Ordered list of tags for one file type; the rendered string is every tag's text joined in
    /// list order.
    /// </summary>
    public class TagBuilderBR
    {
        
        public List<Tag> Tags = new List<Tag>();

        public TagBuilderBR() { }

        /// <summary>
        /// Iterates trough the tags and returns a string
        /// </summary>
        /// <returns>string - which ends up as text in box</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var tag in Tags)
            {
                // Each tag supplies its own trailing space, and disabled or empty tags add
                // nothing.
                sb.Append(tag.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Retrieves a tag which matches a given TagID
        /// </summary>
        /// <param name="TagID">A TagID to search for</param>
        /// <returns>Tag</returns>
        public Tag getTagByID(string TagID)
        {
            foreach (Tag t in Tags)
            {
                if (t.TagID == TagID)
                {
                    return t;
                }
            }
            // An unknown ID is a programming error, so it throws instead of returning null.
            throw new Exception("Unknown Tag");
        }

        /// <summary>
        /// Retrieves a tag which matches a given TagName
        /// </summary>
        /// <param name="tagName">A TagName to search for</param>
        /// <returns>Tag</returns>
        public Tag getTagByName(string tagName)
        {
            // Linear search returning the first match; duplicate names after it are unreachable.
            foreach (Tag t in Tags)
            {
                if (t.TagName == tagName)
                {
                    return t;
                }
            }
            // Throws for an unknown name, so a misspelled name in a setter fails at the first use.
            throw new Exception("Unknown Tag: " + tagName);
        }

        public void AddTag(Tag tag)
        {
            Tags.Add(tag);
        }

        /// <summary>
        /// Clears all the values set for the tags in the TagBuilder
        /// </summary>
        /// <remarks>
        /// Tags are set to Enabled False and Tag Values set to an Empty String
        /// </remarks>
        public void ClearValues()
        {
            foreach (var t in Tags)
            {
                t.ClearValues();
            }
        }
    }
}
