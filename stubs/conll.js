// Stand-in for Stanford CoreNLP's tokenize, ssplit, pos and lemma annotators, started by
// stubs/StanfordCoreNLP.cs: reads one text a line and answers each with its CoNLL lines
// (index, word, lemma, Penn Treebank tag, _, _, _), then an empty line. The tagging and the
// lemmas come from wink-pos-tagger; a word it does not lemmatise keeps its lower-cased form.
const tagger = require('wink-pos-tagger')();
const input = require('readline').createInterface({ input: process.stdin });

input.on('line', (text) => {
  const conll = tagger.tagSentence(text).map((token, i) =>
    [i + 1, token.value, token.lemma || token.normal, token.pos, '_', '_', '_'].join('\t'));
  process.stdout.write(conll.concat('').join('\n') + '\n');
});
