/*
 * Builds and scores the end-of-game report. CreatePlayerChoicesFromObjects fills dropdown option
 * lists with preset words and with the word lists of the noted evidence, recording each evidence
 * word's crime and story scores. OnFormatSelection then gives each sensational dropdown an option
 * list, based on the placeholders in the chosen headline format. On submit, the static handler
 * finds the instance, sums the scores of the selected words and shows them. It then fills the
 * matching format_2 template with the chosen words and shows the result in the newspaper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ReportController : MonoBehaviour
{
    /// <summary>
    /// Index 0 and index 3 get the noun options, index 1 the verbs and index 2 the locations.
    /// </summary>
    public Dropdown[] criminal_dropdowns;

    /// <summary>
    /// Maps each evidence word to the {crime, story} scores of the first evidence item that
    /// supplied it; preset, location, topic and preposition words have no entry and so score
    /// nothing.
    /// </summary>
    private Dictionary<string, float[]> wordsToScore = new Dictionary<string, float[]>();
    private List<Dropdown.OptionData> noun_options = new List<Dropdown.OptionData>();
    private List<Dropdown.OptionData> verb_options = new List<Dropdown.OptionData>();
    private List<Dropdown.OptionData> adjective_options = new List<Dropdown.OptionData>();
    private List<Dropdown.OptionData> adverb_options = new List<Dropdown.OptionData>();
    private List<Dropdown.OptionData> location_options = new List<Dropdown.OptionData>();

    public GameObject ScorePanel;
    public Text score_text;

    /// <summary>
    /// Templates shown in the format dropdown; their {placeholder} names decide which option list
    /// each following sensational dropdown gets.
    /// </summary>
    private string[] formats = new string[] {
        "Who needs {adj} {noun}? {noun} is New York's {adj} {noun}.",
        "10 {topic} about {adj} {noun} {adv}",
        "{noun} isn't {noun}, it is {noun} and here's why!",
        "How {noun} {verb} {adv} {preposition} ... {noun/verb}?!"
    };

    /// <summary>
    /// Templates used for the final headline, paired with formats by index. Placeholder i is filled
    /// with the choice from sensational dropdown i+1, so each entry must have at least as many
    /// placeholders as its formats counterpart.
    /// </summary>
    string[] format_2 = new string[] {
        "Who needs {adj} {noun1}? {noun2} is New York's {adv} {noun3}.",
        "# {topic} about {adj} {noun} {adv}",
        "{noun1} isn't {adv}, it is {noun2} and here's why!",
        "How {noun} {verb} {adv} {preposition} ... {noun/verb}?!"
    };

    string[] topics = new string[] { "secrets", "habbits", "mysteries", "things", "hobbies", "activities" };
    string[] prepositions = new string[] { "with", "about", "by", "during", "after", "before" };

    public NewspaperController npc;
    /// <summary>
    /// One for the format dropdown plus one per placeholder in the chosen format;
    /// GenerateSensationalHeadline reads this many dropdowns.
    /// </summary>
    private int active_number_of_dropdowns_newspaper;
    public Dropdown[] sensational_dropdowns;
    private List<Dropdown.OptionData> format_options = new List<Dropdown.OptionData>();
    private List<Dropdown.OptionData> preposition_options = new List<Dropdown.OptionData>();
    private List<Dropdown.OptionData> topic_options = new List<Dropdown.OptionData>();

    private void Start()
    {
        ScorePanel.SetActive(false);

    }

    /// <summary>
    /// These preset words are offered in the noun and verb dropdowns but have no scores.
    /// </summary>
    string[] preset_nouns = new string[] { "Melvin", "crime", "accident", "murderer", "room", "police", "investigator" };
    string[] preset_verbs = new string[] { "suicide", "homocide", "murder", "dying" };

    // generate choices from all objects found in report list
    public void CreatePlayerChoicesFromObjects(IEnumerable<EvidenceInfo> evidence_list)
    {
        // The option lists are fields and this method appends to them. GameStateController calls
        // it with the noted evidence when the report panel opens.
        List<string> nouns = new List<string>();
        List<string> verbs = new List<string>();
        List<string> adjectives = new List<string>();
        List<string> adverbs = new List<string>();

        for (int i = 0; i < preset_nouns.Length; i++)
        {
            noun_options.Add(new Dropdown.OptionData(preset_nouns[i]));

        }

        for (int i = 0; i < preset_verbs.Length; i++)
        {
            verb_options.Add(new Dropdown.OptionData(preset_verbs[i]));

        }

        location_options.Add(new Dropdown.OptionData("Study"));
        location_options.Add(new Dropdown.OptionData("Kitchen"));
        location_options.Add(new Dropdown.OptionData("Living Room"));
        location_options.Add(new Dropdown.OptionData("Bathroom"));

        for (int i = 0; i < formats.Length; i++)
        {
            format_options.Add(new Dropdown.OptionData(formats[i]));
        }

        for (int i = 0; i < prepositions.Length; i++)
        {
            preposition_options.Add(new Dropdown.OptionData(prepositions[i]));
        }

        for (int i = 0; i < topics.Length; i++)
        {
            topic_options.Add(new Dropdown.OptionData(topics[i]));
        }

        // populate all evidence key words into their respective dropdown boxes and scores
        foreach (EvidenceInfo evidence in evidence_list)
        {
            // All words from one evidence item share a single scores array. For example, crime 3
            // and story 5 give each of its words [3, 5].
            float[] scores = new float[2];
            scores[0] = evidence.GetCrimeScore(); // criminal score
            scores[1] = evidence.GetSensationalScore(); // sensational score

            string[] found_words = evidence.GetNouns();

            for (int i = 0; i < found_words.Length; i++)
            {
                // A word already in wordsToScore is skipped, whether it came from an earlier item
                // or from another word class. The first item to supply a word therefore sets its
                // scores, and the word lands in only one option list.
                if (!wordsToScore.ContainsKey(found_words[i]))
                {
                    wordsToScore.Add(found_words[i], scores);
                    nouns.Add(found_words[i]);
                    noun_options.Add(new Dropdown.OptionData(found_words[i]));
                }
            }

            found_words = evidence.GetVerbs();

            for (int i = 0; i < found_words.Length; i++)
            {
                if (!wordsToScore.ContainsKey(found_words[i]))
                {
                    wordsToScore.Add(found_words[i], scores);
                    verbs.Add(found_words[i]);
                    verb_options.Add(new Dropdown.OptionData(found_words[i]));
                }
            }

            found_words = evidence.GetAdverbs();

            for (int i = 0; i < found_words.Length; i++)
            {
                if (!wordsToScore.ContainsKey(found_words[i]))
                {
                    wordsToScore.Add(found_words[i], scores);
                    adverbs.Add(found_words[i]);
                    adverb_options.Add(new Dropdown.OptionData(found_words[i]));
                }
            }

            found_words = evidence.GetAdjectives();

            for (int i = 0; i < found_words.Length; i++)
            {
                if (!wordsToScore.ContainsKey(found_words[i]))
                {
                    wordsToScore.Add(found_words[i], scores);
                    adjectives.Add(found_words[i]);
                    adjective_options.Add(new Dropdown.OptionData(found_words[i]));
                }
            }
        }

        // AddOptions adds to whatever options the criminal dropdowns already hold, and dropdowns 0
        // and 3 receive the same noun list.
        criminal_dropdowns[0].AddOptions(noun_options);
        criminal_dropdowns[1].AddOptions(verb_options);
        criminal_dropdowns[2].AddOptions(location_options);
        criminal_dropdowns[3].AddOptions(noun_options);

        // The format dropdown gets format_options as its list, and OnFormatSelection then sets up
        // the word dropdowns for the format currently selected.
        sensational_dropdowns[0].options = format_options;

        OnFormatSelection();
    }

    public void OnFormatSelection()
    {
        // Extracts each {name} with a lazy match, so "How {noun} {verb}" yields noun and verb.
        // Placeholder i then gives dropdown i+1 its option list.
        string format = sensational_dropdowns[0].options[sensational_dropdowns[0].value].text;
        string pattern = "\\{(.*?)\\}";

        string[] word_choices = Regex.Matches(format, pattern).Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

        // Adds 1 for the format dropdown itself, so 4 placeholders give 5.
        active_number_of_dropdowns_newspaper = word_choices.Length + 1; // add the first one

        for (int i = 0; i < word_choices.Length; i++)
        {
            if (word_choices[i].Equals("noun"))
            {
                sensational_dropdowns[i + 1].options = noun_options;
            }
            else if (word_choices[i].Equals("verb"))
            {
                sensational_dropdowns[i + 1].options = verb_options;
            }
            else if (word_choices[i].Equals("adv"))
            {
                sensational_dropdowns[i + 1].options = adverb_options;
            }
            else if (word_choices[i].Equals("adj"))
            {
                sensational_dropdowns[i + 1].options = adjective_options;
            }
            else if (word_choices[i].Equals("preposition"))
            {
                sensational_dropdowns[i + 1].options = preposition_options;
            }
            else if (word_choices[i].Equals("topic"))
            {
                // A new list is built here so that adding the second list does not extend the
                // shared topic or noun option list.
                sensational_dropdowns[i + 1].options = new List<Dropdown.OptionData>(topic_options);
                sensational_dropdowns[i + 1].AddOptions(noun_options);
            }
            else if (word_choices[i].Equals("noun/verb"))
            {
                sensational_dropdowns[i + 1].options = new List<Dropdown.OptionData>(noun_options);
                sensational_dropdowns[i + 1].AddOptions(verb_options);
            }
            else
            {
                Debug.LogError("WE BROKE IT ALL!");
            }

            sensational_dropdowns[i + 1].interactable = true;
            // Each dropdown in use becomes interactable and starts at its first option.
            sensational_dropdowns[i + 1].value = 0;

        }


        // Unused dropdowns are disabled from the end, and CalculateScore skips them. With 7
        // sensational dropdowns and 3 placeholders, 3 are unused: indexes 6, 5 and 4.
        int extra_dropdowns_we_do_not_need = (sensational_dropdowns.Length - 1) - word_choices.Length;
        // set these to be none active.
        if (extra_dropdowns_we_do_not_need > 0)
        {
            for (int i = 0; i < extra_dropdowns_we_do_not_need; i++)
            {
                sensational_dropdowns[sensational_dropdowns.Length - 1 - i].interactable = false;

            }
        }

    }

    /// <summary>
    /// The crime score sums the crime score of each criminal dropdown's selected word. The story
    /// score sums the story score of each interactable sensational word dropdown. A word missing
    /// from wordsToScore adds 0 and logs a warning.
    /// </summary>
    private float[] CalculateScore()
    {
        float[] scores = new float[2];

        scores[0] = 0;
        // calculated player scores + difficulty multipliers

        foreach (Dropdown dropdown in criminal_dropdowns)
        {
            string key_word = dropdown.options[dropdown.value].text;

            if (wordsToScore.ContainsKey(key_word))
            {
                scores[0] += wordsToScore[key_word][0];
            }
            else
            {
                Debug.LogWarning("Does not have the key; either didn't select an option or error");
            }
        }

        scores[1] = 0;
        foreach (Dropdown dropdown in sensational_dropdowns)
        {
            if (dropdown == sensational_dropdowns[0] || !dropdown.interactable) //no need to add the format score or unused words
            {
                continue;
            }
            // An empty option list is read as an empty key instead of indexing an option that does
            // not exist.
            string key_word = dropdown.options.Count > 0 ? dropdown.options[dropdown.value].text : string.Empty;

            if (wordsToScore.ContainsKey(key_word))
            {
                scores[1] += wordsToScore[key_word][1];
            }
            else
            {
                Debug.LogWarning("Does not have the key; either didn't select an option or error");
            }

        }
        return scores;

    }

    /// <summary>
    /// Fills the format_2 template at the selected format index, replacing placeholder i-1 with
    /// dropdown i's choice. For "{noun1} isn't {adv}, it is {noun2} and here's why!" with choices
    /// A, B and C, the result is "A isn't B, it is C and here's why!".
    /// </summary>
    private string GenerateSensationalHeadline()
    {
        string format = format_2[sensational_dropdowns[0].value];
        string pattern = "\\{(.*?)\\}";
        string human_readable_headline = format_2[sensational_dropdowns[0].value];

        List<string> word_choices = Regex.Matches(format, pattern).Cast<Match>().Select(m => m.Groups[1].Value).ToList();

        // The count comes from OnFormatSelection, so it must already have run for the format now
        // selected.
        for (int i = 1; i < active_number_of_dropdowns_newspaper; i++)
        {
            Debug.LogWarning(word_choices[i - 1]);

            KeyValuePair<string, string> keyValue =
                new KeyValuePair<string, string>(word_choices[i - 1], sensational_dropdowns[i].options.Count > 0 ? sensational_dropdowns[i].options[sensational_dropdowns[i].value].text : string.Empty);

            // Escaping makes the braces and "/" match literally. Replace affects every
            // case-insensitive occurrence, so a placeholder name that repeats in a template is
            // filled entirely by its first dropdown.
            human_readable_headline =
                new Regex(Regex.Escape("{" + keyValue.Key + "}"), RegexOptions.IgnoreCase).Replace(human_readable_headline, keyValue.Value);
        }


        Debug.Log(human_readable_headline);
        return human_readable_headline;

    }

    private void OpenNewsPaper(string headline)
    {
        npc.gameObject.SetActive(true);

        npc.headline.text = headline;

    }

    private void WriteScoreText(float[] scores)
    {

        ScorePanel.SetActive(true);
        // Shows both sums and their total; for example, 7 and 12 show Total: 19.
        score_text.text = string.Format("Crime Report: {0} \n Story Headline: {1} \n Total: {2}", scores[0], scores[1], (scores[0] + scores[1]));

    }

    public static void OnReportSubmitButtonClick()
    {
        // The method is static, so it first locates the scene's ReportController. It must score
        // before building the headline and opening the newspaper.
        ReportController rc = FindObjectOfType<ReportController>();

        Debug.Log("Submitting Reports!");
        float[] scores = rc.CalculateScore();
        rc.WriteScoreText(scores);
        string newspaper_headline = rc.GenerateSensationalHeadline();
        rc.OpenNewsPaper(newspaper_headline);
    }
}
