/*
 * Template for an xUnit test checking that a dto saved through one service instance cannot be read
 * through a second one, since each instance keeps its own store.
 */
using System;
using Xunit;
using {{projectName}}.Dto.{{routeName}};
using {{projectName}}.Service.{{routeName}};

namespace {{projectName}}.Test.{{routeName}}
{
    public class {{ClassName}}Test
    {
        [Fact]
        public void Un_{{ClassName}}_d_un_autre_client_reste_invisible()
        {
            var service = new {{ClassName}}Service();
            var autreClient = new {{ClassName}}Service();

            var id = service.Save(new {{ClassName}}Dto { Id = default({{TKey}}) });

            Assert.Null(autreClient.Get(id));
        }
    }
}
