// Stand-in for the Ink runtime (namespace Ink.Runtime): each Story hands its work to the real ink runtime,
// the npm package inkjs, run in-process by Jint. No ink is interpreted here.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jint;
using Jint.Native;

namespace Ink.Runtime
{
    public class Choice
    {
        public string text;
        public int index;
    }

    public class Story
    {
        static readonly Engine js = new Engine().Execute(new StreamReader(typeof(Story).Assembly.GetManifestResourceStream("ink.js")).ReadToEnd());
        readonly JsValue story;

        public Story(string json) { story = js.SetValue("json", json).Evaluate("new inkjs.Story(json)"); }

        JsValue Run(string code) => js.SetValue("story", story).Evaluate(code);

        public bool canContinue => Run("story.canContinue").AsBoolean();

        public string ContinueMaximally() => Run("story.ContinueMaximally()").AsString();

        public List<string> currentTags => Run("story.currentTags").AsArray().Select(tag => tag.AsString()).ToList();

        public List<Choice> currentChoices => Run("story.currentChoices").AsArray()
            .Select(c => new Choice { text = c.Get("text").AsString(), index = (int)c.Get("index").AsNumber() }).ToList();

        public void ChooseChoiceIndex(int choiceIdx) => Run("story.ChooseChoiceIndex(" + choiceIdx + ")");
    }
}
