/*
 * Checks the metadata filters built from JSON descriptions: a blacklist loaded from a file, the
 * simple factory that turns an array of property patterns into a filter, and the typed factory
 * whose Or, And and Not nodes combine the results of their children. Test inputs are written with
 * single quotes and become JSON by swapping every single quote for a double quote. Each test
 * builds one filter and then asserts its answer for matching and non-matching metadata objects.
 */
using System.IO;
using Codeplex.Data;
using SVFCloud.Web.Salesforce.Filters;
using SVFCloud.Web.Salesforce.Filters.Json;
using SVFCloud.Web.Salesforce.Filters.Providers;
using Xunit;

namespace Tests.Web
{
    public class BlacklistFilterTests
    {
        private static DynamicJson Json(string text)
        {
            // Swapping every single quote keeps the C# literals readable, but it also means no
            // test value can hold a real apostrophe.
            return (DynamicJson)DynamicJson.Parse(text.Replace('\'', '"'));
        }

        private static ISalesforceFilter Blacklist(string text)
        {
            // The provider reads its blacklist from a path, so the text goes through a temporary
            // file that the finally block removes even when loading throws.
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, text.Replace('\'', '"'));
                using (var provider = new SalesforceBlacklistFileFilterProvider { Path = path })
                {
                    // The filter is returned from inside the using block, so the test goes on
                    // using it after the provider is disposed.
                    return provider.Provide();
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void BlacklistDeniesMatchingObjectsFieldsAndChildRelationships()
        {
            // An sobject entry denies an object when every property of that entry matches. The
            // field entry denies by type, and the childRelationship entry denies by relationship
            // name.
            var filter = Blacklist(@"{
                'sobject': [ { 'name': 'Secret__c' }, { 'custom': true, 'queryable': false } ],
                'field': { 'type': 'base64' },
                'childRelationship': [ { 'relationshipName': 'Histories' } ]
            }");

            // Account matches neither sobject entry, so it is accepted. The first argument is null
            // in every call of this test.
            Assert.True(filter.AcceptSObject(null, Json("{'name':'Account','custom':false,'queryable':true}")));
            Assert.False(filter.AcceptSObject(null, Json("{'name':'Secret__c','custom':true,'queryable':true}")));
            // Every property of an entry must match: custom alone is not enough.
            Assert.False(filter.AcceptSObject(null, Json("{'name':'Log__c','custom':true,'queryable':false}")));
            // Item__c is custom but queryable, so the second entry does not match in full and the
            // object is accepted.
            Assert.True(filter.AcceptSObject(null, Json("{'name':'Item__c','custom':true,'queryable':true}")));

            var account = Json("{'name':'Account'}");
            // The field section is a single object rather than an array, yet it still applies: a
            // base64 field is refused and a string field passes.
            Assert.False(filter.AcceptField(null, account, Json("{'name':'Body','type':'base64'}")));
            Assert.True(filter.AcceptField(null, account, Json("{'name':'Name','type':'string'}")));

            Assert.False(filter.AcceptChildRelationship(null, account, Json("{'relationshipName':'Histories'}")));
            // Only the listed relationship name is denied; any other relationship of the same
            // object passes.
            Assert.True(filter.AcceptChildRelationship(null, account, Json("{'relationshipName':'Contacts'}")));
        }

        [Fact]
        public void SimpleFactoryArrayAcceptsMatchesAndDeniesTheRest()
        {
            // The array form accepts an object that matches every property of any one entry, and
            // denies everything else.
            var filter = new SimpleJsonFilterFactory().Create(Json("[{'name':'A'},{'name':'B','custom':true}]"));

            Assert.Equal(FilterResult.Accept, filter.Filter(Json("{'name':'A','custom':false}")));
            Assert.Equal(FilterResult.Accept, filter.Filter(Json("{'name':'B','custom':true}")));
            // B with custom false fails the second entry's custom property, so it is denied like
            // an unlisted name.
            Assert.Equal(FilterResult.Deny, filter.Filter(Json("{'name':'B','custom':false}")));
            Assert.Equal(FilterResult.Deny, filter.Filter(Json("{'name':'C'}")));
        }

        [Fact]
        public void TypedFiltersCombineThroughOrAndAndNot()
        {
            var factory = new JsonFilterFactory();
            // Or gives the result of the first child that matches: Equal accepts Account, and
            // Regex denies names ending in __History.
            var or = factory.Create(Json(@"{ 'type': 'Or', 'value': [
                { 'type': 'Equal', 'name': 'name', 'value': 'Account', 'match': 'Accept' },
                { 'type': 'Regex', 'name': 'name', 'value': '__History$', 'match': 'Deny' } ] }"));

            Assert.Equal(FilterResult.Accept, or.Filter(Json("{'name':'Account'}")));
            Assert.Equal(FilterResult.Deny, or.Filter(Json("{'name':'Case__History'}")));
            // A name that no child matches gives None rather than Deny, since this Or sets no
            // unmatch result.
            Assert.Equal(FilterResult.None, or.Filter(Json("{'name':'Contact'}")));

            // Not swaps Accept and Deny and leaves None as it is.
            var not = new NotFilter { Value = or };
            Assert.Equal(FilterResult.Deny, not.Filter(Json("{'name':'Account'}")));
            Assert.Equal(FilterResult.Accept, not.Filter(Json("{'name':'Case__History'}")));
            Assert.Equal(FilterResult.None, not.Filter(Json("{'name':'Contact'}")));

            // And with unmatch Deny accepts only when both children match. Here the type must be
            // string or textarea, and custom must be the boolean true.
            var and = factory.Create(Json(@"{ 'type': 'And', 'unmatch': 'Deny', 'value': [
                { 'type': 'In', 'name': 'type', 'value': [ 'string', 'textarea' ], 'match': 'Accept' },
                { 'type': 'Equal', 'name': 'custom', 'value': true, 'match': 'Accept' } ] }"));

            Assert.Equal(FilterResult.Accept, and.Filter(Json("{'type':'textarea','custom':true}")));
            Assert.Equal(FilterResult.Deny, and.Filter(Json("{'type':'string','custom':false}")));
            // date is outside the In list, so the object is denied even though custom is true.
            Assert.Equal(FilterResult.Deny, and.Filter(Json("{'type':'date','custom':true}")));
        }
    }
}
