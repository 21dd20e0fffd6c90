// The start: registers the game's scenes, loads the menu and plays typed commands, one a line
// (see README): "OBJECT METHOD [ARG...]", "OBJECT FIELD VALUE" or "wait SECONDS".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Run(Engine.Step);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Command(line);
        }
    }

    /// <summary>
    /// Calls the method on the object itself or on the first of its scripts that has it, as a wired
    /// button does, or sets a field; a bad line is told and skipped.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2)
        {
            return;
        }
        try
        {
            if (words[0] == "wait")
            {
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            }
            GameObject target = Find(words[0]);
            if (target == null)
            {
                Console.WriteLine("no object " + words[0]);
                return;
            }
            foreach (object receiver in target.GetComponents<Component>().Prepend<object>(target))
            {
                MethodInfo method = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == words.Length - 2);
                FieldInfo field = receiver.GetType().GetField(words[1]);
                if (method != null)
                {
                    method.Invoke(receiver, method.GetParameters().Select((p, i) => Arg(words[i + 2], p.ParameterType)).ToArray());
                    return;
                }
                if (field != null && words.Length == 3)
                {
                    field.SetValue(receiver, Arg(words[2], field.FieldType));
                    return;
                }
            }
            Console.WriteLine("no method " + words[1] + " on " + words[0]);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// An object by name or by the end of its path (Parent/Child), inactive ones too.
    /// </summary>
    public static GameObject Find(string path)
    {
        return Engine.Objects.FirstOrDefault(o => o.path == path || o.path.EndsWith("/" + path));
    }

    /// <summary>
    /// A typed word as the parameter's type: an object, its component of that type, or a value.
    /// </summary>
    static object Arg(string word, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Find(word);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Find(word)?.GetComponent(type);
        }
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }
}
